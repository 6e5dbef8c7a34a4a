using System;
using System.Reflection;
using Microsoft.Deployment.WindowsInstaller;
using ScoInstaller.UpdatesManager;

namespace Examples
{
    // installer <custom action> <install dir> <chain name>: runs one of the installer's custom actions
    // (CheckIfUpdate, CreateBackup, InitiliazeUpdateProcess, RestoreFromBackup, RemoveBackup) on an installed
    // SCO folder, through a Windows Installer session whose engine is the libmsi.so stand-in (its log is printed).
    static class InstallerUpdates
    {
        public static int Run(string[] args)
        {
            Session session = Session.FromHandle((IntPtr)1, false);
            session["INSTALLDIR"] = args[1];
            session["CHAINNAME"] = args[2];
            MethodInfo action = typeof(CustomActions).GetMethod(args[0]) ?? typeof(BackupCustomActions).GetMethod(args[0]);
            var result = (ActionResult)action.Invoke(null, new object[] { session });
            Console.WriteLine("{0}: {1}", args[0], result);
            if (args[0] == "CheckIfUpdate")
                Console.WriteLine("ISUPDATE={0} CURRENTVERSION={1}", session["ISUPDATE"], session["CURRENTVERSION"]);
            return result == ActionResult.Success ? 0 : 1;
        }
    }
}
