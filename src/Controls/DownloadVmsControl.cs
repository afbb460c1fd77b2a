/*
 * Lets the user pick a download folder, checks whether the install image there matches the
 * expected checksum, and downloads it when the wizard advances if it does not. SetControls runs
 * the checksum test and writes the verdict into statusLabel. OnFinish treats the exact text
 * "Downloaded" as success, so that label also holds the screen's state. A download runs on the
 * background worker. It streams the object from Amazon S3 into a temporary file, replaces the
 * image with it, and sends progress to the UI thread through ReportProgress. OnFinish pumps
 * messages until the worker ends, then reads the status that the completion handler refreshed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Inspector2Installer.GenericWizard;
using System.Net;
using System.Threading;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Inspector2Installer.Controls
{
    public partial class DownloadVmsControl : WizardScreen
    {
        /// <summary>
        /// OnShow overwrites this with one of two names, depending on the appliance type.
        /// </summary>
        private String downloadTmpFile = "NDApplianceSetupFiles.tmp";
        private String sn = "Download VMs";
        /// <summary>
        /// Error message from the last download; the completion handler shows it only when it is
        /// non-empty.
        /// </summary>
        private String bgwResult = "";
        /// <summary>
        /// Target image path and temporary download path. The download methods set them, and the
        /// WebClient completion handler reads them.
        /// </summary>
        private String vhdxPath = "";
        private String tmpPath = "";

        /// <summary>
        /// Created only on the WebClient path; OnClose uses it to cancel the transfer.
        /// </summary>
        private WebClient wc = null;
        /// <summary>
        /// Picks the S3 path in bgw_DoWork; it starts true and is never reassigned in this class.
        /// </summary>
        private Boolean useAwsDll = true;
        /// <summary>
        /// Set by OnClose so that the WebClient completion handler deletes the partial file instead
        /// of moving it into place.
        /// </summary>
        private Boolean downloadCanceled = false;

        public DownloadVmsControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
        }

        public override bool OnFinish()
        {
            statusLabel.ForeColor = Color.Green;
            // If SetControls already verified the image, the screen passes without starting a
            // download.
            if (statusLabel.Text == "Downloaded") 
            {
                SetImageIndex(0);
                sectionLabel.Font = normalFont;
                return true;
            }

            wizardControl.SetBackButtonAppearance(true, false);
            wizardControl.SetNextButtonAppearance(true, false);
            DoDownload();
            while (bgw.IsBusy)
            {
                Application.DoEvents();
            }

            wizardControl.SetBackButtonAppearance(true, true);
            wizardControl.SetNextButtonAppearance(true, true);

            // The completion handler reran SetControls, so this label reflects a fresh checksum
            // test of the new file.
            if (statusLabel.Text == "Downloaded")
            {
                SetImageIndex(0);
                sectionLabel.Font = normalFont;
                return true;
            }
            else
            {
                SetImageIndex(-1);
                return false;
            }
        }

        private void DoDownload()
        {
            downloadPanel.Visible = true;
            bgwResult = "";
            errLabel.Visible = false;
            // Cleared before every start, so a cancel left over from an earlier run does not end
            // the new S3 wait at once.
            SharedData.cancelDownload = false;
            bgw.RunWorkerAsync();
        }

        public void SetControls()
        {
            // Always true here, so Next stays enabled even when the image is missing or stale;
            // clicking it then starts the download.
            screenCompleted = true;

            // An empty downloadDir keeps whatever the text box already shows.
            if (SharedData.downloadDir != "")
            {
                downloadTextBox.Text = SharedData.downloadDir;
            }

            // An empty result means the image exists and passed the test; any other result is the
            // message to show.
            String test = TestChksum();
            if (test != "")
            {
                statusLabel.Text = test;
                statusLabel.ForeColor = Color.Red;
            }
            else
            {
                statusLabel.Text = "Downloaded";
                statusLabel.ForeColor = Color.Green;
            }


            if (screenCompleted)
            {
                wizardControl.SetWizardButtons(true, true, true);
                SetImageIndex(0);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
                SetImageIndex(-1);
            }

        }

        public override bool OnShow()
        {
            // The temporary file name depends on whether the appliance is a report server.
            downloadTmpFile = "NDApplianceSetupFiles2.tmp";
            if (SharedData.appliance.IsReportServer)
            {
                downloadTmpFile = "NDReporterSetupFiles2.tmp";
            }

            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");
            SetControls();
            return base.OnShow();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            errLabel.Visible = false;
            // The folder picker opens at the current folder; a chosen folder is stored in
            // SharedData and immediately re-tested.
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.InitialDirectory = SharedData.downloadDir;
            dialog.IsFolderPicker = true;

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                SharedData.downloadDir = dialog.FileName;
                SetControls();
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (useAwsDll)
            {
                DownloadWithAwsDll();
            }
            else
            {
                DownloadWithWebClient();
            }
        }

        /// <summary>
        /// Hides the progress panel, shows any error and reruns the checksum test, which updates
        /// the status label that OnFinish reads.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            downloadPanel.Visible = false; 

            if (bgwResult != "")
            {
                errLabel.Visible = true;
                errLabel.Text = bgwResult;
            }
            SetControls();
        }

        /// <summary>
        /// One handler serves both download paths. On the S3 path, -1 carries a plain message and 0
        /// to 100 show the UserState text if there is any. On the WebClient path, 2 means the file
        /// was moved into place and 0 or 1 carry a "received|total|percent" string. Exceptions, for
        /// example from a null UserState, are swallowed.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // when using aws dll
                if (useAwsDll)
                {
                    if (e.ProgressPercentage == -1)
                    {
                        msgLabel.Text = e.UserState.ToString();
                    }
                    else
                    {
                        if (e.ProgressPercentage <= 100 && e.ProgressPercentage >= 0)
                        {
                            if (e.UserState != null && !String.IsNullOrEmpty(e.UserState.ToString()))
                            {
                                msgLabel.Text = e.UserState.ToString();
                            }
                        }
                    }
                    return;
                }

                // when using web client
                if (e.ProgressPercentage == 2)
                {
                    SetControls();
                    return;
                }

                String userStateValue = e.UserState as String;
                // For example, "1.25|4.5|27.78" becomes "Downloaded 1.25 of 4.5 GB (27.78%)".
                String[] arr = userStateValue.Split('|');
                if (e.ProgressPercentage == 0)
                {
                    msgLabel.Text = "Downloaded " + arr[0] + " of " + arr[1] + " GB (" + arr[2] + "%)";
                }
                else if (e.ProgressPercentage == 1)
                {
                    msgLabel.Text = "Downloaded " + arr[0] + " of " + arr[1] + " GB (" + arr[2] + "%)";
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Converts byte counts to gigabytes by dividing by 1024 three times and rounding to two
        /// places, then reports them with a percentage. For example, 1073741824 of 4294967296 bytes
        /// reports "1|4|25".
        /// </summary>
        void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                double bytesIn = e.BytesReceived;
                double totalBytes = e.TotalBytesToReceive;
                double percentage = bytesIn / totalBytes * 100;
                bytesIn = bytesIn / 1024 / 1024 / 1024;
                totalBytes = totalBytes / 1024 / 1024 / 1024;
                bytesIn = Math.Round(bytesIn, 2);
                totalBytes = Math.Round(totalBytes, 2);
                bgw.ReportProgress(1, bytesIn + "|" + totalBytes + "|" + (Math.Round(percentage, 2)));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On cancel, only the partial temporary file is removed. Otherwise any old image is
        /// deleted, because File.Move throws if the destination exists, and then 2 is reported so
        /// the UI reruns SetControls.
        /// </summary>
        void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (downloadCanceled)
                {
                    File.Delete(tmpPath);
                    return;
                }
                if (File.Exists(vhdxPath))
                {
                    File.Delete(vhdxPath);
                }
                File.Move(tmpPath, vhdxPath);
                bgw.ReportProgress(2);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Acts only while a WebClient transfer is running. The flag is set before CancelAsync so
        /// that the completion handler sees it.
        /// </summary>
        public override void OnClose()
        {
            if (wc == null || !wc.IsBusy)
            {
                return;
            }
            try
            {
                downloadCanceled = true;
                wc.CancelAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns empty when the image exists and its checksum equals SharedData.bundleChksum;
        /// debug mode accepts a mismatch. A missing file, a mismatch and any exception each return
        /// their own message saying that Next will download.
        /// </summary>
        private String TestChksum()
        {
            try
            {
                String pkgPath = Path.Combine(SharedData.downloadDir, SharedData.installPackage);

                if (!File.Exists(pkgPath))
                {
                    return "The install image does not exist. Clicking Next will download the latest image.";
                }

                String chksum = NdChkSum.GetChksum(pkgPath, 2000L);
                String dbChksum = SharedData.bundleChksum;
                if (chksum != dbChksum && !SharedData.debugMode)
                {
                    return "The downloaded image does not match the current production image. Clicking Next will download the latest image.";
                }
            }
            catch (Exception)
            {
                return "The install image could not be verified. Clicking Next will download the latest image.";
            }
            return "";
        }

        /// <summary>
        /// Starts the asynchronous download into the temporary file, then polls IsBusy every 500 ms
        /// so the worker stays busy until the transfer ends. Exceptions are swallowed and bgwResult
        /// stays empty, so the outcome is judged only by the checksum test in SetControls.
        /// </summary>
        private void DownloadWithWebClient()
        {
            try
            {
                wc = new WebClient();
                vhdxPath = Path.Combine(SharedData.downloadDir, SharedData.installPackage);
                tmpPath = Path.Combine(SharedData.downloadDir, downloadTmpFile);

                if (File.Exists(tmpPath))
                {
                    File.Delete(tmpPath);
                }

                String downloadUrl = SharedData.downloadBaseUrl + SharedData.installPackage;
                wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
                wc.DownloadFileCompleted += new AsyncCompletedEventHandler(wc_DownloadFileCompleted);

                wc.DownloadFileAsync(new Uri(downloadUrl), tmpPath);

                while (wc.IsBusy)
                {
                    Thread.Sleep(500);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Fetches the object whose key is "download/" plus the package name and writes it to the
        /// temporary file. Only after the write has finished does it delete the old image and move
        /// the temporary file into place; a cancelled or failed write leaves the image. Any failure
        /// puts its message in bgwResult for the completion handler to show.
        /// </summary>
        private void DownloadWithAwsDll()
        {
            try
            {
                tmpPath = Path.Combine(SharedData.downloadDir, downloadTmpFile);
                vhdxPath = Path.Combine(SharedData.downloadDir, SharedData.installPackage);

                if (File.Exists(tmpPath))
                {
                    File.Delete(tmpPath);
                }

                String fileName = "download/" + SharedData.installPackage;
                String bucketName = "networkdetective";
                String accessKey = "AWS_ACCESS_KEY_PLACEHOLDER";
                String secretKey = "AWS_SECRET_KEY_PLACEHOLDER";

                AmazonS3Client s3Client = new AmazonS3Client(accessKey, secretKey, RegionEndpoint.USEast1);
                GetObjectRequest request = new GetObjectRequest
                {
                    BucketName = bucketName,
                    Key = fileName
                };

                using (s3Client)
                using (GetObjectResponse response = s3Client.GetObject(request))
                {
                    response.WriteObjectProgressEvent
                    += new EventHandler<WriteObjectProgressArgs>(Response_WriteObjectProgressEvent);

                    // Passing false overwrites rather than appends. CancellationToken.None means
                    // that only the wait loop below reacts to SharedData.cancelDownload.
                    IAsyncResult awaiter = response.WriteResponseStreamToFileAsync(tmpPath, false, CancellationToken.None);
                    bool finished = false;
                    while(!finished && !SharedData.cancelDownload)
                    {
                        finished = awaiter.AsyncWaitHandle.WaitOne(500, false);
                    }

                    // A cancelled or failed write leaves the image as it was.
                    if (!finished)
                        return;
                    ((System.Threading.Tasks.Task)awaiter).GetAwaiter().GetResult();
                }

                if (File.Exists(vhdxPath))
                {
                    File.Delete(vhdxPath);
                }
                File.Move(tmpPath, vhdxPath);
            }
            catch (Exception ex)
            {
                bgwResult = ex.Message;
            }

        }

        private static int counter = 0;
        private static int delay = 200; // we get the transfer update a lot, too many for our separate thread
        /// <summary>
        /// Reports only every 200th event: events 1 to 199 return early, and the 200th resets the
        /// counter and reports. The counter is static, so its count carries across downloads and
        /// instances. The message computes its own one-decimal percentage, for example 512 of 2048
        /// bytes gives 25.0%. PercentDone is passed as the progress value, which
        /// bgw_ProgressChanged only range-checks.
        /// </summary>
        void Response_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e)
        {
            if (++counter != delay) return;
            counter = 0;
            if (e == null) return;
            double pct = ((double)e.TransferredBytes / e.TotalBytes) * 100.0;
            string msg = e.TransferredBytes + " of " + e.TotalBytes + " bytes transfered (" + String.Format("{0:F1}", pct) + "% complete).";
            bgw.ReportProgress(e.PercentDone, msg);
        }

	}
}
