// Stand-in for the host program's licence controller: it knows no licensed product, so every
// product check answers false, and nothing here can turn one on.
namespace Licensing
{
    public class LicenseController
    {
        private LicenseController() { }

        public static LicenseController LicCtrl { get; } = new LicenseController();

        public bool IsAMPHYMProduct { get { return false; } }
        public bool IsAMPKHYMProduct { get { return false; } }
        public bool IsBzprcProduct { get { return false; } }
    }
}
