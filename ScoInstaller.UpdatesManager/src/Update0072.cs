/*
 * Runs only when IsSolvonor is true and IsWincor returns true, and sets the first
 * AssistedMode/OperatingScope element to None. If that element is absent nothing changes, and the
 * document is saved either way.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Zmiana uprawnień dla urządzeń Wincor
    /// </summary>
    [UpdateNumber(72)]
    public class Update0072 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                if (IsWincor(root))
                {
                    root.XPathSelectElement("//AssistedMode/OperatingScope")?.SetValue("None");
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }

        /// <summary>
        /// Returns true only for a non-blank LoginData/Username that does not match the pattern.
        /// For example, 12345671111 matches (digits, then 67, then 1111) and gives false, while
        /// 12345 gives true. A missing or blank username gives false.
        /// </summary>
        private bool IsWincor(XElement root)
        {
            var username = root?.XPathSelectElement("//LoginData/Username");

            if (username != null && !string.IsNullOrWhiteSpace(username.Value))
            {
                var regWincorUsername = new Regex(@"^[0-9]+(66|67|68|69|70)1111$");

                return !regWincorUsername.IsMatch(username.Value);
            }

            return false;
        }
    }
}
