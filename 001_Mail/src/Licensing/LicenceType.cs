namespace Licensing;

/// <summary>
/// Licence types a manager can check for; Any asks for no particular one.
/// </summary>
public enum LicenceType
{
    Any,
    Standard,
    Professional,
    Enterprise,
    Site,
    Evaluation,
}
