/*
 * Serializable gender values, with UNKNOW (0) as the default.
 */
using System;

[Serializable]
public enum Gender
{
	UNKNOW,
	MALE,
	FEMALE
}
