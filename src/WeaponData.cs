/*
 * A serializable record with one flag, Focusable.
 */
using System;

[Serializable]
public class WeaponData
{
    public bool Focusable;
}
