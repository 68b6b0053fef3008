using Xunit;

// The stand-in engine's frame loop and object registry are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
