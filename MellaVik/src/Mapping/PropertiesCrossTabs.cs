/*
 * Gathers string constants naming tabs, channel groups and other properties, so code can refer to
 * each key through one shared constant. Every constant's value equals its own name except
 * CBusPrimaryApplication.
 */
namespace MellaVik.Mapping
{
	public static class PropertiesCrossTabs
	{
		/// <summary>
		/// This value differs from the constant's name, so code comparing against this key must use
		/// the constant rather than the name text.
		/// </summary>
		public const string CBusPrimaryApplication = "DimarPrimApp";

		public const string DelphiHost = "DelphiHost";
		public const string Controller = "Controller";
		public const string UnitIdentificationTab = "UnitIdentificationTab";
		public const string ChannelsTab = "ChannelsTab";
		public const string CBusDisableTab = "CBusDisableTab";
		public const string DMXTab = "DMXTab";
		public const string LogicTab = "LogicTab";
		public const string RecoveryTab = "RecoveryTab";
		public const string SpecialScenesTab = "SpecialScenesTab";
		public const string StatusTab = "StatusTab";
		public const string ChannelGroup = "ChannelGroup";
		/// <summary>
		/// Matches the property name LogicGroupVM passes when it forwards a channel group
		/// selection.
		/// </summary>
		public const string LogicChannelGroup = "LogicChannelGroup";
		public const string DiagnosticTab = "DiagnosticTab";
		public const string UnitNetWork = "UnitNetWork";
		public const string Applications = "Applications";
		public const string CBusFadeTimesTab = "CBusFadeTimesTab";
		public const string ScenesTab = "ScenesTab";
	}
}
