/*
 * Writes a message across several TextDisplay lines, filling each line with words until the next
 * one would not fit. If no lines are assigned, it looks them up once among the children, inactive
 * ones included, and keeps them for later calls.
 */
using System;
using UnityEngine;

// A message spread over the TextDisplay lines below it, word by word, at most lineLength letters a line.
[Serializable]
public class DynamicText : MonoBehaviour
{
	public TextDisplay[] lines;
	public int lineLength = 20;
	public virtual void SetMessage(string text)
	{
		if (this.lines == null || this.lines.Length == 0)
		{
			Component[] found = this.gameObject.GetComponentsInChildren(typeof(TextDisplay), true);
			this.lines = new TextDisplay[found.Length];
			for (int i = 0; i < found.Length; i++)
			{
				this.lines[i] = found[i] as TextDisplay;
			}
		}
		string[] words = (text == null ? string.Empty : text).Split(' ');
		int word = 0;
		for (int line = 0; line < this.lines.Length; line++)
		{
			string lineText = string.Empty;
			// A line always takes at least one word, even one longer than lineLength, and the last
			// line takes every word left; with lineLength 10, "aa bbbb cccc" gives "aa bbbb"
			// (2+1+4=7) and then "cccc", since 7+1+4=12 is over 10; lines past the last word get
			// empty text.
			while (word < words.Length && (lineText == string.Empty || line == this.lines.Length - 1 || lineText.Length + 1 + words[word].Length <= this.lineLength))
			{
				lineText = lineText == string.Empty ? words[word] : lineText + " " + words[word];
				word++;
			}
			this.lines[line].DrawText(lineText);
		}
		return;
	}
}
