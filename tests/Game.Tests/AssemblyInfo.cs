// The engine stand-in's host is one static world: tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
