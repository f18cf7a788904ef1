/*
 * Serializable currency kinds, numbered 0 to 4 in order.
 */
using System;

[Serializable]
public enum MoneyTypeEnum
{
	gold,
	diamond,
	fragment_20031,
	fragment_20032,
	dollar
}
