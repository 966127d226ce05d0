using Xunit;

// The engine stand-in's frame loop is global, so tests that run frames must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
