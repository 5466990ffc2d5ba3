/*
 * Supplies a UTC time, a flag telling whether it is validated, and an event carrying a bool when
 * validation changes.
 */
using System;

using UnityEngine;

public interface IDateTimeValidator
{
	event Action<bool> OnValidationChanged;

	bool Validated { get; }

	System.DateTime UtcNow { get; }
}
