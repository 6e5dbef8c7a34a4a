/*
 * An abstract holder for the current interface version string.
 */
using System;

using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects

{

  /// <summary>

  /// Class containing constant

  /// </summary>

  public abstract class IfcVersion

  {

    /// <summary>
    /// This is a const, so assemblies that reference it compile the value into themselves and keep
    /// the old value until they are rebuilt.
    /// </summary>
    public const String CURRENT_VERSION = "2.0";

  }

}
