using Xunit;

// The engine stand-in's state is static: tests that boot it must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
