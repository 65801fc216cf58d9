/*
 * Contract for licence checks by type (default LicenceType.Any), for trial validity, and for a
 * machine identifier string.
 */
using Licensing;

namespace Net2MgrBase.Controller;

public interface I_LicenceControl
{
    bool IsLicensed(LicenceType lt = LicenceType.Any);

    bool IsTrialValid();

    string GetMachineIdentifier();
}
