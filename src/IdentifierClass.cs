/*
 * Serializable record pairing an ID and a type number with a name.
 */
using System;

[Serializable]
public class IdentifierClass
{
    public int ID;
    public int Type;
    public string Name;
}
