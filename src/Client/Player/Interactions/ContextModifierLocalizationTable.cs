/*
 * Holds one localizable string for each label in context-modifier info: the biomass and alloy
 * resources, active and inactive states, the current effect, defects, an empty socket, power
 * wanted, fuses inserted, power generated, and ammo.
 */
namespace Client.Player.Interactions
{
	public class ContextModifierLocalizationTable : DataTable<ContextModifierLocalizationTable>
	{
		public DefaultableLocalizedString ResourceBiomass;
		public DefaultableLocalizedString ResourceAlloys;
		public DefaultableLocalizedString Active;
		public DefaultableLocalizedString Inactive;
		public DefaultableLocalizedString CurrentEffect;
		public DefaultableLocalizedString DefectsActive;
		public DefaultableLocalizedString EmptySocket;
		public DefaultableLocalizedString NoPowerWanted;
		public DefaultableLocalizedString PowerWanted;
		public DefaultableLocalizedString PowerFusesInserted;
		public DefaultableLocalizedString DefectsRemaining;
		public DefaultableLocalizedString PowerGenerated;
		public DefaultableLocalizedString Ammo;
	}
}
