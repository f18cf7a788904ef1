/*
 * Byte-backed letter slots Letter1 to Letter4 (0–3), then None (4).
 */
using System;

[Serializable]
public enum LetterNum : byte
{
	Letter1,
	Letter2,
	Letter3,
	Letter4,
	None
}
