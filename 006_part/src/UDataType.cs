/// <summary>
/// Config table kinds; the first entry is the undefined value.
/// </summary>
public enum UDataType
{
	未定义,
	UDataItem,
	UDataRole,
	UDataSkill,
	UDataBuff,
	UDataEquip,
	UDataShop,
	UDatapayConfig,
	UDataPetConfig,
	UDataPetFarmConfig,
	UDataMountConfig,
	UDataWingsConfig,
	UDataPackageConfig,
	UDataLevelConfig,
	UDatabuildConfig,
	UDataSpeakConfig,
	UDataRank,
}
