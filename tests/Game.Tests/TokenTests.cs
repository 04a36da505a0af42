/*
 * Covers the token count: the starting amount, adding and spending, the encoded value saved under
 * "data", the amount read back after the manager is destroyed, and the on-screen display that
 * follows changes.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TokenTests : Scene
	{
		/// <summary>
		/// Reads the saved string: base64, then drop the first and last characters, base64 again,
		/// trim trailing '*', and divide by 73.
		/// </summary>
		static int Decode(string data)
		{
			string outer = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(data));
			string inner = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(outer.Substring(1, outer.Length - 2)));
			return int.Parse(inner.TrimEnd('*')) / 73;
		}

		[Fact]
		public void MonsterTokens_StartAtSixAddSpendAndAreStoredEncoded()
		{
			// each change counts from the stored amount, even when it comes first: 6 at first run, no update bonus
			CurrencyManager tokens = CurrencyManager.GetInstance();
			tokens.AddCurrency(10);
			Assert.True(tokens.SpendCurrency(4));
			Assert.False(tokens.SpendCurrency(13));
			// 6 + 10 - 4 = 12; spending 13 fails and changes nothing.
			Assert.Equal(12, tokens.GetAmount());
			Assert.Equal(12, Decode(PlayerPrefs.GetString("data")));

			UnityEngine.Object.Destroy(tokens.gameObject);
			// A new manager reloads 12 and spends 2, leaving 10; ForceSpendCurrency(4) then leaves
			// 6.
			Assert.True(CurrencyManager.GetInstance().SpendCurrency(2));
			UnityEngine.Object.Destroy(CurrencyManager.GetInstance().gameObject);
			CurrencyManager.GetInstance().ForceSpendCurrency(4);
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
		}

		[Fact]
		public void TokenDisplay_ShowsTheCountAndUpdatesWhenItChanges()
		{
			CurrencyManager.GetInstance().isEnabled = true;
			GameObject display = Make("_tokenDisplay", typeof(AudioSource), typeof(TokenDisplay));
			TextDisplay text = Make("text", typeof(TextDisplay)).GetComponent<TextDisplay>();
			display.GetComponent<TokenDisplay>().tokenDisplay = text;
			Engine.Step(0.1f);
			Assert.Equal("6a", text.displayText);

			CurrencyManager.GetInstance().AddCurrency(4);
			// The display updates as soon as the amount changes, without a frame step, and plays
			// its sound.
			Assert.Equal("10a", text.displayText);
			Assert.True(display.GetComponent<AudioSource>().isPlaying);
		}
	}
}
