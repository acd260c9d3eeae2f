namespace RenvaRex.Tests;

public class StartTests
{
    [Fact]
    public void BuildHolds() => Assert.True(true);
}
