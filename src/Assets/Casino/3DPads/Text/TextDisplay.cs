/*
 * Lays out a string as a row of letter sprites on a TextModel attached to the same GameObject and
 * then builds its mesh. Awake finds or adds the TextModel and gives it the resource name. Start
 * initializes the model once and draws displayText if drawOnAwake is set. DrawText places each
 * non-space character along the negative of xVect, then shifts the whole row for the chosen
 * alignment.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class TextDisplay : MonoBehaviour
{
	public TextChunkAlign align = TextChunkAlign.LEFT;
	public Material material;
	private TextModel textModel;
	public string displayText = "text";
	/// <summary>
	/// Letters advance along the negative of this vector, so it sets the direction in which the row
	/// grows.
	/// </summary>
	public Vector3 xVect = new Vector3(1, 0, 0);
	public Vector3 yVect = new Vector3(0, 1, 0);
	public Vector3 zVect = new Vector3(0, 0, 1);
	public float drawScale = 1f;
	public float kerning;
	public Vector3 relativeLoc = new Vector3(0, 0, 0);
	public bool drawOnAwake;
	public string resourceDefinition = "_textDisplay";
	private bool isStarted;
	public virtual void Awake()
	{
		if (this.gameObject.GetComponent(typeof(TextModel)) == null)
		{
			this.textModel = this.gameObject.AddComponent(typeof(TextModel)) as TextModel;
		}
		else
		{
			this.textModel = this.gameObject.GetComponent(typeof(TextModel)) as TextModel;
		}
		this.textModel.resource = this.resourceDefinition;
	}
	public virtual void Start()
	{
		this.init();
		if (this.drawOnAwake)
		{
			this.DrawText(this.displayText);
		}
		return;
	}
	public virtual void init()
	{
		// The isStarted flag limits the model's init and material setup to a single run, even
		// though both Start and DrawText call this method.
		if (!this.isStarted && this.textModel != null)
		{
			this.textModel.init();
			this.textModel.setMaterial(this.material);
			this.isStarted = true;
		}
		return;
	}
	public virtual void DrawText(string text)
	{
		// Clearing the flag stops a later Start from replacing text drawn by an earlier call with
		// displayText.
		this.drawOnAwake = false;
		this.init();
		this.displayText = text;
		// Spaces get no sprite, so the array is sized to the count of non-space characters, and
		// currentLetter only advances for real letters.
		int size = this.displayText.Length;
		int count = 0;
		for (int i = 0; i < size; i++)
		{
			if (string.Empty + this.displayText[i] != " ")
			{
				count++;
			}
		}
		// Holds the first character, or n when the text starts with a space; every alignment
		// subtracts half its width.
		string lastLetter = "i";
		// Running total of the row's advance, which is always zero or negative. For example, at
		// scale 1 with no kerning, widths 0.5 and 0.3 give -0.8.
		float spacesShifted = 0f;
		this.textModel.letters = new SpriteDefinition[count];
		Vector3 currentPos = this.relativeLoc;
		int currentLetter = 0;
		string letter;
		for (int i = 0; i < size; i++)
		{
			letter = string.Empty + this.displayText[i];
			if (i == 0)
			{
				lastLetter = letter;
				if (letter == " ")
				{
					lastLetter = "n";
				}
			}
			if (letter == " ")
			{
				currentPos = currentPos - this.xVect * this.drawScale * this.textModel.getSpaceWidth() - this.xVect * this.kerning;
				spacesShifted = spacesShifted - this.drawScale * this.textModel.getSpaceWidth() - this.kerning;
				continue;
			}
			this.textModel.letters[currentLetter] = this.textModel.createLetterSprite(letter, currentPos, this.drawScale);
			currentPos = currentPos - this.xVect * this.drawScale * this.textModel.getWidth(letter) - this.xVect * this.kerning;
			spacesShifted = spacesShifted - this.drawScale * this.textModel.getWidth(letter) - this.kerning;
			currentLetter++;
		}
		if (this.align == TextChunkAlign.LEFT)
		{
			currentLetter = 0;
			for (; currentLetter < this.textModel.letters.Length; currentLetter++)
			{
				this.textModel.letters[currentLetter].position = this.textModel.letters[currentLetter].position - this.xVect * this.drawScale * this.textModel.getWidth(lastLetter) * 0.5f;
			}
		}
		else if (this.align == TextChunkAlign.RIGHT)
		{
			currentLetter = 0;
			for (; currentLetter < this.textModel.letters.Length; currentLetter++)
			{
				// Subtracting the negative total moves each letter forward by the row's full
				// length along xVect before the half-width offset. With a total of -0.8, every
				// letter moves 0.8; CENTER moves half that.
				this.textModel.letters[currentLetter].position = this.textModel.letters[currentLetter].position - spacesShifted * this.xVect - this.xVect * this.drawScale * this.textModel.getWidth(lastLetter) * 0.5f;
			}
		}
		else if (this.align == TextChunkAlign.CENTER)
		{
			currentLetter = 0;
			for (; currentLetter < this.textModel.letters.Length; currentLetter++)
			{
				this.textModel.letters[currentLetter].position = this.textModel.letters[currentLetter].position - spacesShifted * this.xVect / 2f - this.xVect * this.drawScale * this.textModel.getWidth(lastLetter) * 0.5f;
			}
		}
		this.textModel.populateMesh();
		return;
	}
	public virtual void Main()
	{
		return;
	}
}
