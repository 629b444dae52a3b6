/// <summary>
/// Ident module.
/// </summary>
internal class ILLicenseModule
{
}
