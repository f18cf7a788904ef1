/*
 * Serializable level kind: normal (0) or delay (1).
 */
using System;

[Serializable]
public enum LevelTypeEnum
{
	normal,
	delay
}
