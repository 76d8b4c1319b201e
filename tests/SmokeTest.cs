using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void ReturningPlayerReachesTheMenu()
	{
		ReturningPlayer(coin: 1234);
		Assert.Equal("1234", TextAt("MainHeaderBase(Clone)/anim/topHeader/coin"));
		NoErrors();
	}
}
