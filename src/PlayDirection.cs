/*
 * Forward is 0 and Reverse 1, unlike Direction's -1 Reverse.
 */
using System;

[Serializable]
public enum PlayDirection
{
	Forward,
	Reverse
}
