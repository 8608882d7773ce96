// The tests share the game's static state (Contexts.sharedInstance, DOTween, the log), so none runs beside another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
