/*
 * Shared no-op callbacks for combat states: an empty action, plus delegates that return 1 or 0 as
 * end flags.
 */
using System;
using Koyaanisqatsi;
using UnityEngine;

public abstract class AbstractFightCombat
{
	protected static readonly Action empty = () => {};
	protected static readonly Func<int> emptyTrue = () => 1;
	protected static readonly Func<int> emptyFalse = () => 0;
}
