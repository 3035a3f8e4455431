using Xunit;

// The game and the extractor keep static state (Globals, AssetLibrary, Program.DiscOffset, the Unity stand-in):
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
