using Code.Utilities;
using Xunit;

/// <summary>
/// The chat's word filter: a message's offending words become asterisks of the same length.
/// </summary>
public class WordFilteringTests
{
    [Fact]
    public void CensorsEachOffendingWordAndKeepsTheRest()
    {
        Assert.Equal("what ***** luck", WordFiltering.Censor("what crap! luck"));
    }

    [Fact]
    public void LeavesExemptMessagesAndWordsEndingInPrint()
    {
        Assert.Equal("Niggardly", WordFiltering.Censor("Niggardly"));
        Assert.False(WordFiltering.CensorBadWordsInWord("blueprint", out var kept));
        Assert.Equal("blueprint", kept);
    }
}
