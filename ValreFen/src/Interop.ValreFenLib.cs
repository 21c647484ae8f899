/*
 * Integer license status codes, where zero means the license is valid and each nonzero value gives
 * a distinct reason it was not accepted.
 */
using System.Security;

namespace ValreFen
{
    public enum LicenseStatusCode : int
    {
        pfLicenseValid = 0,
        pfLicenseNotChecked = 1,
        pfLicenseCheckFailed = 2,
        pfLicenseFileNotFound = 3,
        pfLicenseInvalid = 4,
        pfLicenseForAnotherProduct = 5,
        pfLicenseForAnotherDevice = 6,
        pfLicenseOutsideMaintenancePeriod = 7,
        pfLicenseExpired = 8
    }

}
