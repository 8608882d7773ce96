namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    /// <summary>
    /// Holds no resources, so disposal has nothing to release.
    /// </summary>
    public class DiagnosticModelFactory : Factory, IDiagnosticModelFactory
    {
        protected override void DoManagedDispose()
        {
        }
    }
}
