/*
 * Stand-in for System.Management.Automation (Windows PowerShell hosted in-process), with only the
 * members PowerShellUtil calls. RunspaceInvoke.Invoke hands each script to the lab's stand-in for
 * the Hyper-V host and the vCenter (POST $LAB_PS_URL/ps) and returns its output objects; each
 * error comes back as a PSObject over an ErrorRecord. Variables a script sets live in the lab for
 * the RunspaceInvoke that set them (one session id each).
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace System.Management.Automation
{
    public class PSObject
    {
        public object BaseObject { get; private set; }

        public PSObject(object obj)
        {
            BaseObject = obj;
        }

        public override string ToString()
        {
            return BaseObject.ToString();
        }
    }

    public class ErrorRecord
    {
        public Exception Exception { get; private set; }

        public ErrorRecord(Exception exception)
        {
            Exception = exception;
        }

        public override string ToString()
        {
            return Exception.Message;
        }
    }

    public class RunspaceInvoke : IDisposable
    {
        private readonly string session = Guid.NewGuid().ToString();

        /// <summary>
        /// The input argument is ignored here, while PowerShell feeds it to the script as pipeline
        /// input.
        /// </summary>
        public Collection<PSObject> Invoke(string script, IEnumerable input, out IList errors)
        {
            string url = (Environment.GetEnvironmentVariable("LAB_PS_URL") ?? "http://127.0.0.1:8444").TrimEnd('/') + "/ps";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Proxy = null;
            request.Headers["X-Session"] = session;
            request.Timeout = 300000;
            byte[] body = Encoding.UTF8.GetBytes(script);
            using (Stream s = request.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }

            string json;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                json = reader.ReadToEnd();
            }

            Dictionary<string, object> answer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            Collection<PSObject> output = new Collection<PSObject>();
            foreach (object o in (ArrayList)answer["output"])
            {
                output.Add(new PSObject(o));
            }

            errors = new List<object>();
            foreach (object o in (ArrayList)answer["errors"])
            {
                errors.Add(new PSObject(new ErrorRecord(new Exception((string)o))));
            }

            return output;
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public class InitialSessionState
    {
        public static InitialSessionState CreateDefault()
        {
            return new InitialSessionState();
        }
    }

    public class Runspace : IDisposable
    {
        /// <summary>
        /// Does nothing here; PowerShell's Runspace.Open opens the runspace.
        /// </summary>
        public void Open()
        {
        }

        public void Dispose()
        {
        }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace();
        }

        /// <summary>
        /// The session state passed in is ignored and a plain Runspace is returned, while
        /// PowerShell builds the runspace from it.
        /// </summary>
        public static Runspace CreateRunspace(InitialSessionState initialSessionState)
        {
            return new Runspace();
        }
    }
}
