using Xunit;

// The engine stand-in runs one scene on one thread, as Unity does: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
