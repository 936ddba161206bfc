/*
 * An event argument type that carries no data beyond EventArgs.
 */
using System;

public class ResurrectionArgs : EventArgs
{
}
