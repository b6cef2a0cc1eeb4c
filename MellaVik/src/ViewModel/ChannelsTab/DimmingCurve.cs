/*
 * Eleven dimming curve choices, numbered 0 (FanControl) through 10 (DimmingCB).
 */
namespace MellaVik.ViewModel.ChannelsTab
{
	public enum DimmingCurve
	{
		FanControl,
		Linear11,
		Tungsten,
		TungstenHalogen,
		Neon,
		SquareLaw,
		SCurve,
		LinearPower,
		Switch,
		DimmingCA,
		DimmingCB
	};
}
