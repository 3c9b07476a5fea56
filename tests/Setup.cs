// The player loop and the engine's modules are process-wide, as in Unity's player: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
