/// <summary>
/// Three horizontal alignments for a text chunk: left, right or centre.
/// </summary>
public enum TextChunkAlign {LEFT, RIGHT, CENTER}
