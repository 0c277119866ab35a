using Xunit;

// The scripts share static engine state (the scene, Time, PlayerPrefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
