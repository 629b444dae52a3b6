/*
 * Holds assembly metadata as compile-time string constants, which the compiler copies into every
 * place that reads them.
 */
using System.ComponentModel;

internal sealed class ThisAssembly {
    
    internal const string Title = "Rotor-Gene AssayManager";
    
    /// <summary>
    /// Assembly, file and informational versions are kept as separate constants, so each can carry
    /// a different value.
    /// </summary>
    internal const string AssemblyVersion = "2.1.1.0";
    
    internal const string FileVersion = "2.1.1.1";
    
    internal const string InformationalVersion = "2.1.1.125";
    
    internal const string Company = "Contoso Diagnostics GmbH, Exampletown";
    
    internal const string Product = "Rotor-Gene AssayManager";
    
    internal const string Copyright = "Copyright © 2019 Contoso Diagnostics GmbH, Exampletown";
    
    internal const string Trademark = "";
    
    internal const string Culture = "";
    
    internal const string Configuration = "";
    
    internal const string Description = "";
    
    internal const string BuildDate = "Tue Apr 09 13:14:31 CEST 2019";
    
    internal const string BuildNumber = "125";

    internal const string SourceDate = "2019/01/30 02:53:00";

    internal const string SourceRevision = "60684";
    
    /// <summary>
    /// The private constructor blocks instantiation from outside, so the type serves only as a
    /// holder of constants.
    /// </summary>
    private ThisAssembly() {
    }
}
