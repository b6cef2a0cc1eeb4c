/*
 * Six special scenes, numbered from 0 at Aux1 to 5 at HalogenClean.
 */
namespace MellaVik.ViewModel.SpecialScenesTab
{
	public enum SpecialScene
	{
		Aux1 = 0,
		Aux2,
		Aux3,
		Aux4,
		CBusLoss,
		HalogenClean,
	}
}
