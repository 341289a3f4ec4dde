namespace WelviVio.LIB
{
    /// <summary>
    /// The second-level modules that EMIAutorizeCheck gates.
    /// </summary>
    public enum EMIModuleType
    {
    }
}
