// The engine stand-in has one global scene, so no two test classes may run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
