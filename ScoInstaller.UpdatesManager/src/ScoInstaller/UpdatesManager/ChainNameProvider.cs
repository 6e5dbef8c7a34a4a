/*
 * Maps a chain name, which a subclass supplies in lower case, to one boolean flag per known chain.
 * Most flags need an exact match. IsLanmerio and IsTormelia only need the name to contain their
 * word and treat a null name as empty; the other flags simply return false on null.
 */
namespace ScoInstaller.UpdatesManager
{
    public abstract class ChainNameProvider
    {
        public bool IsEvletro { get { return GetLowerCaseChainName() == "evletro"; } }
        public bool IsGarrolor { get { return GetLowerCaseChainName() == "garrolor"; } }
        public bool IsSolvonor { get { return GetLowerCaseChainName() == "solvonor"; } }
        public bool IsLanmerio { get { return (GetLowerCaseChainName() ?? "").Contains("lanmerio"); } }
        public bool IsTormelia { get { return (GetLowerCaseChainName() ?? "").Contains("tormelia"); } }
        public bool IsGarrolorWebKiosk { get { return GetLowerCaseChainName() == "hdswebkiosk"; } }
        public bool IsVanilla { get { return GetLowerCaseChainName() == "vanilla"; } }
        public bool IsAltaRel { get { return GetLowerCaseChainName() == "altarel"; } }
        public bool IsIxlavan { get { return GetLowerCaseChainName() == "ixlavan"; } }
		public bool IsRalvoTra { get { return GetLowerCaseChainName() == "ralvotra"; } }
		public bool IsBraleTia { get { return GetLowerCaseChainName() == "braletia"; } }
		public bool IsDorvomex { get { return GetLowerCaseChainName() == "dorvomex"; } }
		public bool IsEvbefen { get { return GetLowerCaseChainName() == "evbefen"; } }
        public bool IsGalvaren { get { return GetLowerCaseChainName() == "galvaren"; } }

        /// <summary>
        /// Subclasses must return the name already in lower case, because the checks above are
        /// ordinal and case-sensitive. A name such as "Evletro" would match no flag.
        /// </summary>
        protected abstract string GetLowerCaseChainName();
    }
}
