using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void M9_CoinBalance () {
		SetCoins(30);
		CurrenctTester tester = null;
		Host.Load(() => {
			tester = Make("Tester").AddComponent<CurrenctTester>();
			tester.displayObj = Make("Coins").AddComponent<Text>();
		});
		Host.Step();
		Assert.Equal("30", tester.displayObj.text);
		tester.AddCoins(25);
		Assert.Equal("55", tester.displayObj.text);
		tester.DeductCoins(100);
		Assert.Equal("0", tester.displayObj.text);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		tester.ChangeScene();
		Assert.Contains("LoadLevel CurrencyScene2", Host.Log);
	}
}
