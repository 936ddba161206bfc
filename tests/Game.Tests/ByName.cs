using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The game's static state lives on from one test to the next, as it would from one scene to the
// next: the classes run in the order of their names, the same in every run.
[assembly: TestCollectionOrderer("ByName", "Game.Tests")]

public class ByName : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
    {
        return testCollections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
    }
}
