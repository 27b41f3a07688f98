using Xunit;

// The engine stand-in's state is static, as the engine's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
