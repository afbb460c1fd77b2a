/*
 * The installer's version string, shown in the title, written by -v and -vf, logged by the
 * install screens and compared with the download site's installer version.
 */
namespace Inspector2Installer
{
    public static class Version
    {
        public const string version = "2.1.0";
    }
}
