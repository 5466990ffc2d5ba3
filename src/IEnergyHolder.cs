/*
 * Exposes current and maximum energy and the subscription extra-fill flags, with events for energy
 * changes, which carry two ints, and for recharge time.
 */
using System;

public interface IEnergyHolder
{
	event Action<int, int> EnergyChanged;

	event Action<TimeSpan> EnergyRechargeTimeChanged;

	int Energy { get; }

	int MaxEnergy { get; }

	bool HasSubscriptionExtraFill { get; }

	bool IsOnSubscriptionExtraFillGroup { get; }
}
