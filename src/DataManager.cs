/*
 * Cached lookups over game data tables (mounts, packages, pets, pet farms, rankings, roles, shop
 * and skills), plus DataManager, which keeps item counts and levels in the save and handles
 * payment. Each table manager fills a private static list on first use through init from
 * UDataManager.Find and then answers linear scans by id or by predicate; no shown code resets a
 * list, so it is built once. The mount, package, pet and role managers wrap rows with derived
 * links: the role per mount, the items per package, the evolution chains and the gear per role.
 * Saved values go through UPlayerUtils or PlayerPrefs under keys made of a prefix plus the row id.
 * Ownership checks go back through DataManager.isGet, which reads those saved counts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

public static class DataManagerMount
{
    /// <summary>
    /// Pairs a mount row with the first role row whose mount field equals the mount's id; role
    /// stays null when no role points at it.
    /// </summary>
    private class DataMount
    {
        public UDataMountConfig mount;
        public UDataRole role = null;
        public DataMount(UDataMountConfig mount)
        {
            this.mount = mount;
        }
    }
    /// <summary>
    /// Built by init in table order; getIDStart reads its first entry.
    /// </summary>
    private static List<DataMount> list;
    /// <summary>
    /// Each level member sits at an even value with its progress member right after it, so code
    /// finds a pair by parity: level + 1 is the progress, progress − 1 the level. Reordering the
    /// members breaks getProperty defaults, addProperty and GetPropertyMaxValue.
    /// </summary>
    public enum TypeProperty {
        MountHPLevel,
        MountHPProgress,
        MountAttackLevel,
        MountAttackProgress,
        MountDefenseLevel,
        MountDefenseProgress
    }
    /// <summary>
    /// For each mount it scans all roles and stops at the first match, so when two roles name one
    /// mount only the earlier one is linked.
    /// </summary>
    private static void init()
    {
        if(list == null)
        {
            list = new List<DataMount>();
            List<UDataMountConfig> mounts = UDataManager.Find<UDataMountConfig>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < mounts.Count; i++)
            {
                DataMount dataMount = new DataMount(mounts[i]);
                for (int j = 0; j < roles.Count; j++)
                {
                    if(roles[j].mount == mounts[i].id)
                    {
                        dataMount.role = roles[j];
                        break;
                    }
                }
                list.Add(dataMount);
            }
        }
    }
    /// <summary>
    /// Matches with == against the stored mount rows; returns null both for a mount not in the
    /// table and for a mount no role uses.
    /// </summary>
    public static UDataRole getRole(this UDataMountConfig mount)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].mount == mount)
            {
                return list[i].role;
            }
        }
        return null;
    }
    /// <summary>
    /// Id of the first mount row in table order; on an empty table list[0] throws.
    /// </summary>
    public static int getIDStart()
    {
        init();
        return list[0].mount.id;
    }
    /// <summary>
    /// Mounts for which iter returns true, in table order, in a new list on each call.
    /// </summary>
    public static List<UDataMountConfig> getDataByCondition(System.Func<UDataMountConfig, bool> iter)
    {
        init();
        List<UDataMountConfig> dataMounts = new List<UDataMountConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if (iter(list[i].mount))
            {
                dataMounts.Add(list[i].mount);
            }
        }
        return dataMounts;
    }
    public static UDataMountConfig getDataByID(int id)
    {
        init ();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mount.id == id)
            {
                return list[i].mount;
            }
        }
        return null;
    }
    /// <summary>
    /// True only when the attack, defense and HP levels have all reached levelMax; any one below it
    /// gives false.
    /// </summary>
    public static bool IsMaxLevelMountAll(this UDataMountConfig data)
    {
        if (getProperty(data, TypeProperty.MountAttackLevel) < data.levelMax||
            getProperty(data,TypeProperty.MountDefenseLevel)<data.levelMax||
            getProperty(data,TypeProperty.MountHPLevel)<data.levelMax)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Level 1 gives the base value and each level above adds hpInc: hp 100, hpInc 20, level 4
    /// gives 100 + 3 × 20 = 160. Attack, defense and gasoline below follow the same rule.
    /// </summary>
    public static int getHPByLevel(this UDataMountConfig data, int level)
    {
        init ();
        return data.hp + (level - 1) * data.hpInc;
    }
    public static int getAttackByLevel (this UDataMountConfig data, int level)
    {
        init ();
        return data.attack + (level - 1) * data.attackInc;
    }
    public static int getDefenseByLevel (this UDataMountConfig data, int level)
    {
        init ();
        return data.deftend + (level - 1) * data.deftendInc;
    }
    public static int getGasolineByLevel (this UDataMountConfig data, int level)
    {
        init ();
        return data.gasoline + (level - 1) * data.gasolineInc;
    }
    public static void setProperty(this UDataMountConfig data, TypeProperty type, int property)
    {
        init ();
        // The key is the enum name followed by the mount id, e.g. MountHPLevel and id 7 give
        // "MountHPLevel7", so each mount keeps six values of its own.
        UPlayerUtils.Save(type.ToString () + data.id, property);
    }
    public static int getProperty(this UDataMountConfig data, TypeProperty type)
    {
        init ();
        // With nothing saved, level members read as 1 and progress members as 0.
        int dVal = (int)type % 2 == 0 ? 1 : 0;
        return UPlayerUtils.GetInt (type.ToString () + data.id,dVal);
    }
    /// <summary>
    /// Adds to a level or a progress value and keeps the pair consistent. Level changes clamp at
    /// levelMax. Progress that passes one bar's maximum is turned into whole levels through a
    /// recursive call on the level member, and the remainder is kept.
    /// </summary>
    public static void addProperty(this UDataMountConfig mount,TypeProperty type,int add)
    {
        int currentProperty = getProperty (mount, type) + add;
        if ((int)type % 2 == 0)
        {
            //等级是否已最大
            TypeProperty tpMax = type + 1;
            // At or past levelMax the level is stored as levelMax and its progress bar is filled,
            // so progress stays capped from then on.
            if(currentProperty >= mount.levelMax)
            {
                currentProperty = mount.levelMax;
                setProperty(mount, tpMax, GetPropertyMaxValue(mount, tpMax));
            }
            else
            {
                // Below the cap, progress restarts from 0 on every level change; when the progress
                // branch triggered this call, the final save overwrites that 0 with the remainder.
                setProperty(mount, tpMax, 0);
            }
        }
        else
        {
            // Example with hpEXP 100: progress 30 plus 250 gives 280, so times = 2 and the HP
            // level rises by 2. If that level is still below levelMax, progress becomes 280 − 200
            // = 80; otherwise it stays full at 100.
            if (currentProperty >= GetPropertyMaxValue (mount, type)) {
                int times = currentProperty / GetPropertyMaxValue (mount, type);
                TypeProperty tp = type - 1;
                addProperty (mount, tp, times);
                if (getProperty(mount,tp)==mount.levelMax)
                {
                    currentProperty = GetPropertyMaxValue(mount, type);
                }
                else
                {
                    currentProperty -= times * GetPropertyMaxValue (mount, type);
                }
            }
        }
        // This save must come after the recursive level update so that its progress value replaces
        // the 0 or full value the update wrote.
        setProperty(mount, type, currentProperty);
    }
    /// <summary>
    /// Level members report levelMax; progress members report one bar's experience for their stat,
    /// with defense covering any other odd member.
    /// </summary>
    public static int GetPropertyMaxValue(this UDataMountConfig mount,TypeProperty type)
    {
        if ((int)type % 2 == 0)
        {
            return mount.levelMax;
        }
        else
        {
            if (type == TypeProperty.MountHPProgress)
                return mount.hpEXP;
            else if (type == TypeProperty.MountAttackProgress)
                return mount.atkEXP;
            else
                return mount.defEXP;
        }
            
    }
}

public static class DataManagerPackage
{
    /// <summary>
    /// Holds a package row and its item list, one DataBase built from each piece of the
    /// comma-separated items field.
    /// </summary>
    private class DataPackageConfig
    {
        public UDataPackageConfig package;
        public List<DataBase> listItem;
        /// <summary>
        /// A package counts as obtained when its saved count reaches buyCount. With buyItemCount
        /// set, owning every listed item (and, with buyItemLevel, at least at its listed level)
        /// adds one. Example: buyCount 1, saved count 0 and all items owned give 0 + 1 ≥ 1, so
        /// true; one item missing gives false.
        /// </summary>
        public bool isGet()
        {
            int count = 0;
            if(package.buyItemCount)
            {
                bool isAllGet = true;
                for (int i = 0; i < listItem.Count; i++)
                {
                    if (DataManager.getCount(listItem[i].data) <= 0)
                    {
                        isAllGet = false;
                        break;
                    }
                    if(package.buyItemLevel)
                    {
                        if (listItem[i].level > DataManager.getLevel(listItem[i].data))
                        {
                            isAllGet = false;
                            break;
                        }
                    }
                }
                if(isAllGet)
                {
                    count += 1;
                }
            }
            return DataManager.getCount(package) + count >= package.buyCount;
        }
        public DataPackageConfig(UDataPackageConfig package)
        {
            this.package = package;
            listItem = new List<DataBase>();
            string[] items = package.items.Split(new char[]{ ','});
            for (int i = 0; i < items.Length; i++)
            {
                DataBase db = new DataBase(items[i]);
                listItem.Add(db);
            }
        }
    }
    /// <summary>
    /// Filled by init with one wrapper per package row, in table order.
    /// </summary>
    private static List<DataPackageConfig> list = null;

    /// <summary>
    /// False for a package that is not in the table.
    /// </summary>
    public static bool isGetPackage(UDataPackageConfig package)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].package == package)
            {
                return list[i].isGet();
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the cached item list itself, so changes a caller makes to it persist; null for an
    /// unknown package.
    /// </summary>
    public static List<DataBase> getListItem(this UDataPackageConfig package)
    {
        init ();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].package == package)
            {
                return list [i].listItem;
            }
        }
        return null;
    }
    public static int getCount()
    {
        init();
        return list.Count;
    }
    private static void init()
    {
        if(list == null)
        {
            list = new List<DataPackageConfig>();
            List<UDataPackageConfig> packages = UDataManager.Find<UDataPackageConfig>();
            for (int i = 0; i < packages.Count; i++)
            {
                DataPackageConfig p = new DataPackageConfig(packages[i]);
                list.Add(p);
            }
        }
    }
    public static UDataPackageConfig getDataByID(int id)
    {
        init ();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].package.id == id)
            {
                return list[i].package;
            }
        }
        return null;
    }
    public static List<UDataPackageConfig> getDataByCondition(System.Func<UDataPackageConfig,bool> iter)
    {
        init ();
        List<UDataPackageConfig> datas = new List<UDataPackageConfig> ();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i].package))
            {
                datas.Add(list[i].package);
            }
        }
        return datas;
    }
    public static int getIDStart()
    {
        init ();
        return list[0].package.id;
    }
}

public static class DataManagerPetConfig{
    /// <summary>
    /// One evolution chain: c_count slots, each at index evolution − 1, all null until filled.
    /// </summary>
    private class DataPetConfig{
		public List<UDataPetConfig> pet;
		public int c_count = 2;
		/// <summary>
		/// Counts addData calls rather than distinct slots, so the chain is full after c_count
		/// calls even if two rows landed in one slot.
		/// </summary>
		private int count = 0;
		public DataPetConfig(){
			pet = new List<UDataPetConfig>();
			for (int i = 0; i < c_count; i++) {
				pet.Add(null);
			}
		}

		/// <summary>
		/// Returns the highest owned slot, checking down to slot 1; when none of those is owned,
		/// slot 0 is returned whether it is owned or not.
		/// </summary>
		public UDataPetConfig getPet(){
			for (int i = pet.Count - 1; i >= 1; i--) {
				if (DataManager.isGet (pet[i])) 
					return pet[i];
			}
			return pet[0];
		}

		public void addData(UDataPetConfig data, int index)
		{
			count++;
			pet[index] = data;
		}

		public bool isFull()
		{
			return count >= pet.Count;
		}
	}
    private static List<DataPetConfig> list = null;

    public static int getCount()
    {
        init();
        return list.Count;
    }
    /// <summary>
    /// Groups rows in table order. A chain opens when none is open, each row fills slot evolution −
    /// 1, and the chain closes after two rows. Rows A (evolution 1), B (2), C (1), D (2) give the
    /// chains [A, B] and [C, D]. A final chain with one row stays in the list with a null slot. An
    /// evolution outside 1..2 throws from the indexer.
    /// </summary>
    private static void init()
    {
		if(list == null)
		{
			list = new List<DataPetConfig>();
			List<UDataPetConfig> datas = UDataManager.Find<UDataPetConfig>();
			DataPetConfig dpc = null;
			for (int i = 0; i < datas.Count; i++) {
				if (dpc == null) {
					dpc = new DataPetConfig ();
					list.Add (dpc);
				}
				dpc.addData (datas [i], datas [i].evolution - 1);
				if (dpc.isFull ()) {
					dpc = null;
				}
			}
		}
    }
    /// <summary>
    /// Finds the chain holding a pet with the same id and returns that chain's current form from
    /// getPet; null if no chain holds it.
    /// </summary>
    public static UDataPetConfig getPetCurrent(this UDataPetConfig pet)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if(list[i].pet[j].id == pet.id)
                {
                    return list[i].getPet();
                }
            }
        }
        return null;
    }
    public static UDataPetConfig getPetByEvolution(this UDataPetConfig pet, int evolution)
    {
		init ();
		// evolution is 1-based: 1 reads slot 0 and 2 reads slot 1; values below 1 or past the
		// chain's slots give null.
		evolution -= 1;
		if (evolution < 0)
			return null;
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if(list[i].pet[j].id == pet.id)
                {
					if (evolution >= list [i].pet.Count)
						return null;
					return list [i].pet [evolution];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches with == and returns the current form of the following chain, or null for the last
    /// chain; getPetPre does the same with the previous chain.
    /// </summary>
    public static UDataPetConfig getPetNext(this UDataPetConfig pet)
    {
		init ();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if(list[i].pet[j] == pet)
                {
					if ((i + 1) >= list.Count)
						return null;
					return list [i + 1].getPet();
                }
            }
        }
        return null;
    }
    public static UDataPetConfig getPetPre(this UDataPetConfig pet)
    {
		init ();
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < list[i].pet.Count; j++)
			{
				if(list[i].pet[j] == pet)
				{
					if ((i - 1) < 0)
						return null;
					return list [i - 1].getPet();
				}
			}
		}
		return null;
    }
    public static UDataPetConfig getDataByID(int id)
    {
		init ();
		for (int i = 0; i < list.Count; i++) {
			for (int j = 0; j < list[i].pet.Count; j++) {
				if (list [i].pet [j].id == id) {
					return list [i].pet [j];
				}
			}
		}
		return null;
    }
    /// <summary>
    /// Tests every slot of every chain, in chain order.
    /// </summary>
    public static List<UDataPetConfig> getDataByCondition(System.Func<UDataPetConfig,bool> iter)
    {
        init();
        List<UDataPetConfig> datas = new List<UDataPetConfig>();
		for (int i = 0; i < list.Count; i++) 
		{
			for (int j = 0; j < list [i].pet.Count; j++) 
			{
				if (iter (list [i].pet [j])) 
				{
					datas.Add (list [i].pet [j]);
				}
			}
		}
        return datas;
    }
    public static int getIDStart()
    {
        init();
        // Id in the first slot of the first chain.
        return list[0].pet[0].id;
    }
    /// <summary>
    /// Same base-plus-increment rule as the mount stats; it reads only the row, so it does not call
    /// init.
    /// </summary>
    public static int getAttackByLevel(this UDataPetConfig pet, int level)
    {
		return pet.attack + (level - 1) * pet.attackInc;
    }
    public static int getDefenseByLevel(this UDataPetConfig pet, int level)
    {
		return pet.defence + (level - 1) * pet.defenceInc;
    }
}

public static class DataManagerPetFarmConfig{
    /// <summary>
    /// Keeps the list from UDataManager.Find as it is, without wrapping.
    /// </summary>
    private static List<UDataPetFarmConfig> list = null;

    public static int getCount()
    {
        init();
        return list.Count;
    }
    private static void init()
    {
        if(list == null)
        {
            list = UDataManager.Find<UDataPetFarmConfig>();
        }
    }
    public static UDataPetFarmConfig getDataByID(int id)
    {
        init ();
        for (int i = 0; i < list.Count; i++) 
        {
            if(list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
    public static List<UDataPetFarmConfig> getDataByCondition(System.Func<UDataPetFarmConfig,bool> iter)
    {
        init();
        List<UDataPetFarmConfig> datas = new List<UDataPetFarmConfig>();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i]))
            {
                datas.Add(list[i]);
            }
        }
        return datas;
    }
    public static int getIDStart()
    {
        init();
        return list[0].id;
    }
}

/// <summary>
/// A ranking board over the UDataRank rows: entry 0 stands for the player, and the others get
/// random scores that RandomScore keeps raising. Names, scores and amplitudes persist under the
/// prefixes below plus the row id.
/// </summary>
public class DataManagerRank{
	/// <summary>
	/// The instance exists for progress and RandomScore; every other member is static.
	/// </summary>
	private static DataManagerRank _instance;
	public static DataManagerRank instance{
		get{ 
			if (_instance == null)
				_instance = new DataManagerRank ();
			return _instance;
		}
	}

	private static List<UDataRank> list = null;

	public const string dataRankScore = "DataRankScore";
	public const string dataRankName = "DataRankName";
	public const string dataRankIcon = "DataRankIcon";
	public const string dataRankAmp = "DataRankAmp";

	/// <summary>
	/// On first use it sets icons, restores saved names and, for rows with a saved score, restores
	/// the score and amplitude. Rows after the first that have no saved score get a random score
	/// from 5000 to 199999 and an amplitude of a hundredth of it, e.g. 50000 gives 500. It ends by
	/// flushing PlayerPrefs and computing rankings.
	/// </summary>
	private static void init()
	{
		if(list == null)
		{
			list = UDataManager.Find<UDataRank>();
			// An empty table leaves list empty and skips ranking.
			if (list.Count == 0) {
				return;
			}
			for (int i = 0; i < list.Count; i++) {
				
                SetIconByID(list[i].id);

				if (UPlayerUtils.HasKey (dataRankName + list [i].id)) {
					list [i].name = UPlayerUtils.GetString (dataRankName + list [i].id);
				}

				if (UPlayerUtils.HasKey (dataRankScore + list [i].id)) {
					list [i].score = UPlayerUtils.GetInt (dataRankScore + list [i].id);
					list [i].amplitude = UPlayerUtils.GetInt (dataRankAmp + list [i].id);
				}
                else
                {
                    if (i != 0)
                    {
                        //第一个作为玩家信息
                        list[i].score = UnityEngine.Random.Range(5000, 200000);
                        setAmplitudeByID(list[i].id, list[i].score / 100);
                    }
                }
			}
            UnityEngine.PlayerPrefs.Save();
			RefreshRanking();
		}
	}
	//得分改变需要刷新一次排序与排名
	public static void RefreshRanking()
	{
        // Reads a fresh row list and copies saved scores into it and into list by matching index.
        // It sorts that copy and writes each position + 1 as ranking onto the list entry with the
        // same id, so list keeps its order. It reads list without calling init, so list must
        // already be loaded.
        List<UDataRank> tempList= UDataManager.Find<UDataRank>();
		if(tempList.Count  == 0)
			return;

        //先将tempList的数据更新为最新数据
        int count = tempList.Count;
        for (int i = 0; i < count; i++)
        {
            if (UPlayerUtils.HasKey(dataRankScore + tempList[i].id))
            {
                tempList[i].score = UPlayerUtils.GetInt(dataRankScore + tempList[i].id);
                list[i].score = tempList[i].score;
            }
        }
        //进行排序
		tempList.Sort(CompareRank);
        //储存排名
		for (int i = 0; i < count; i++)
		{
			// The sort puts the highest score first, so the top score gets ranking 1; List.Sort is
			// unstable, so tied scores have no fixed order.
			list.Find (x => x.id == tempList [i].id).ranking = i + 1;
		}
	}
	public static int getCount()
	{
		init();
		return list.Count;
	}
    public static int getIDStart()
    {
        init ();
        return list[0].id;
    }
	public static UDataRank getDataByID(int id)
	{
        init();
		// Null for an unknown id.
		return list.Find (x => x.id == id);
	}
	/// <summary>
	/// Sets every entry's icon from its own id modulo IconName.count, e.g. id 1003 gives "icon" +
	/// 5, that is "icon5".
	/// </summary>
	private static void SetIconByID(int id)
	{
        int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			list[i].icon = IconName.icon + list[i].id % IconName.count;
		}
	}
    /// <summary>
    /// Rankings are 1-based, so 0 or a value above the count matches nothing and gives null.
    /// </summary>
    public static UDataRank getDataByRanking(int ranking)
    {
        if (ranking < 0)
            return null;
		init();
		return list.Find(x => x.ranking == ranking);
    }
	public static int GetRankingByID(int id)
	{
		if (id < 0)
        {
            return -1;
        }
		init ();
		UDataRank data = list.Find (x => x.id == id);
        if (data != null)
			return data.ranking;
		else
			return -1;
	}
		
	public static bool PlayerIsNamed()
	{
		init ();
		// True once a name has been saved for the first entry, the player's.
		return UPlayerUtils.HasKey (dataRankName + list [0].id);
	}
	public static bool nameIsExist(string name)
	{
		if (name == null)
			return false;
		init ();
		// Compares against every entry, the player's included, so saving the current name again
		// fails.
		UDataRank data = list.Find (x => x.name == name);
		//已有同名
		if (data != null) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Accepts only 1 to 10 ASCII letters or digits not used by any entry, then stores the name on
	/// the first entry and saves it.
	/// </summary>
	public static bool setName(string name)
	{
		if (nameIsExist (name) || name == null) {
			return false;
		}
		if (!Regex.IsMatch (name, "^[A-Za-z0-9]{1,10}$")) {
			return false;
		}
		init ();
        list[0].name = name;
		UPlayerUtils.Save (dataRankName + list [0].id, name);
		return true;
	}
	public static bool setNameByID(int id, string name)
	{
		if (nameIsExist (name) || name == null) {
			return false;
		}
		// The letters-and-digits rule applies only to id 1000; other ids accept any non-null name
		// not already in use.
		if(id == 1000 && !Regex.IsMatch (name, "^[A-Za-z0-9]{1,10}$")) {
			return false;
		}
		init ();
		int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (id == list[i].id)
            {
                list[i].name = name;
                UPlayerUtils.Save(dataRankName + id, name);
                return true;
            }
        }
        return false;
	}
	/// <summary>
	/// Compares the second argument's score with the first's, so higher scores sort first and null
	/// entries sort after all others. Example: y at 100 and x at 300 give 300.CompareTo(100) = 1,
	/// which places the 100 entry after the 300 one.
	/// </summary>
	public static int CompareRank(UDataRank y, UDataRank x)
	{
		if (x == null)
		{
			if (y == null)
				return 0;
			else
				return -1;
		}
		else
		{
			if (y == null)
			{
				return 1;
			}
			else
			{
				return x.score.CompareTo(y.score);
			}
		}
	}
    /// <summary>
    /// Returns the first ranking whose holder's score is at most score, that is, where that score
    /// would place. With scores 900, 500 and 200: 600 gives 2, 900 gives 1, and 100 gives 3, the
    /// count. A negative score gives -1.
    /// </summary>
    public static int GetRankingByScore(int score)
    {
        if (score < 0)
        {
            return -1;
        }
        init();
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            UDataRank data = list.Find(x => x.ranking == i + 1);
            if (data.score <= score)
            {
                return data.ranking;
            }
        }
        return count;
    }
	/// <summary>
	/// Saves a score only when it is above the one stored for the id, then re-ranks and returns the
	/// new ranking. A negative score, an unknown id or a score not above the stored one gives -1.
	/// </summary>
	public static int setScoreByID(int id, int score)
	{
        if (score < 0)
        {
            return -1;
        }
		init ();
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (list[i].id == id)
            {
                int oldScore = UPlayerUtils.GetInt(dataRankScore + id);
                if (oldScore < score)
                {
                    list[i].score = score;
                    UPlayerUtils.Save(dataRankScore + id, score);
                    RefreshRanking();
                    return GetRankingByID(id);
                }
            }
        }
        return -1;
	}
	public static int setScoreByData(UDataRank dataRank, int score)
	{
        return setScoreByID(dataRank.id, score);
	}
    public static void setAmplitudeByID(int id, int amplitude)
    {
        // Writes the amplitude to the entry and to PlayerPrefs without flushing. It uses list
        // without calling init, so list must be loaded first.
        list.Find(x => x.id == id).amplitude = amplitude;
        UnityEngine.PlayerPrefs.SetInt(dataRankAmp + id, amplitude);
    }
    /// <summary>
    /// Share of entries the last RandomScore run has updated, from 0 to 1.
    /// </summary>
    public float progress;
	/// <summary>
	/// A coroutine: after one yield it raises every entry's score by a random amount from 0 to
	/// amplitude − 1, saves each score, then re-ranks and flushes PlayerPrefs. With 4 entries,
	/// progress steps through 0.25, 0.5, 0.75 and 1.
	/// </summary>
	public IEnumerator RandomScore()
	{
		init ();
		yield return 0;
		int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            int newScore = list[i].score + UnityEngine.Random.Range(0, list[i].amplitude);
            list[i].score = newScore;
            UnityEngine.PlayerPrefs.SetInt(dataRankScore + list[i].id, newScore);
            progress = 1.0f * (i + 1) / count;
        }
		RefreshRanking();
		UnityEngine.PlayerPrefs.Save();
        yield break;
	}
}

/// <summary>
/// Prefix and count used by SetIconByID: "icon" + id % count gives one of icon0 to icon5.
/// </summary>
public class IconName
{
    public const int count = 6;
    public const string icon = "icon";
    public const string icon0 = "icon0";
    public const string icon1 = "icon1";
    public const string icon2 = "icon2";
    public const string icon3 = "icon3";
    public const string icon4 = "icon4";
    public const string icon5 = "icon5";
}

public static class DataManagerRole
{
    /// <summary>
    /// Bundles a role row with its equipment, mount and wings rows, each looked up by id in init.
    /// </summary>
    private class DataRole
    {
        public UDataRole role;
        public List<UDataEquip> equips;
        public UDataMountConfig mount;
        public UDataWingsConfig wing;
        public DataRole(UDataRole role)
        {
            this.role = role;
            equips = new List<UDataEquip>();
        }
    }
    private static List<DataRole> list = null;
    
    public static int getIDStart()
    {
        init ();
        return list[0].role.id;
    }
    public static int getCount()
    {
        init();
        return list.Count;
    }
    private static void init()
    {
        if(list == null)
        {
            list = new List<DataRole>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < roles.Count; i++)
            {
                DataRole dp = new DataRole(roles[i]);
                // equipment is a '/'-separated list of ids, each read with int.Parse, so every
                // piece must be an integer; "101/102" gives two equipment rows, in that order.
                string[] equips = roles[i].equipment.Split(new char[]{'/'});
                foreach (string equip in equips) dp.equips.Add(UDataManager.GetValueById<UDataEquip>(int.Parse(equip)));
                dp.mount = UDataManager.GetValueById<UDataMountConfig>(roles[i].mount);
                dp.wing = UDataManager.GetValueById<UDataWingsConfig>(roles[i].wings);
                list.Add(dp);
            }
        }
    }

    public static UDataWingsConfig getWing(this UDataRole role)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].role == role)
            {
                return list[i].wing;
            }
        }
        return null;
    }
    public static UDataMountConfig getMount(this UDataRole role)
    {
        init ();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].role == role)
            {
                return list[i].mount;
            }
        }
        return null;
    }
    public static UDataRole getDataByID(int id)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].role.id == id)
            {
                return list[i].role;
            }
        }
        return null;
    }
    public static List<UDataRole> getDatasByCondition(System.Func<UDataRole,bool> iter)
    {
        init ();
        List<UDataRole> datas = new List<UDataRole>();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i].role))
            {
                datas.Add(list[i].role);
            }
        }
        return datas;
    }
    /// <summary>
    /// Matches by id and returns the cached list itself, so caller changes persist; an unknown role
    /// gets a new empty list.
    /// </summary>
    public static List<UDataEquip> getEquips(this UDataRole role)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            if(role.id == list[i].role.id)
            {
                return list[i].equips;
            }
        }
        return new List<UDataEquip>();
    }
    public static UDataEquip getEquipCurrent(this UDataRole role)
    {
        init();
        List<UDataEquip> datas = getEquips(role);
        // Scans from the end, so the last owned equipment in list order wins; null when none is
        // owned.
        for (int i = datas.Count -1; i >= 0; i--)
        {
            if (DataManager.isGet(datas[i]))
            {
                return datas[i];
            }
        }
        return null;
    }
    public static int getEquipCurrentIndex(this UDataRole role)
    {
        init ();
        List<UDataEquip> datas = getEquips (role);
        // Same scan as getEquipCurrent, returning the index instead, or -1.
        for (int i = datas.Count -1; i >=0 ; i--)
        {
            if (DataManager.isGet(datas[i]))
            {
                return i;
            }
        }
        return -1;
    }
    public static UDataEquip getEquipmentNext(this UDataRole role)
    {
        init ();
        List<UDataEquip> datas = getEquips (role);

        // Scans from the end and returns the first unowned equipment it meets; null when all are
        // owned.
        for (int i = datas.Count - 1; i >= 0; i--)
        {
            if (!DataManager.isGet(datas[i]))
            {
                return datas[i];
            }
        }
        return null;
    }
    public static int getHPByLevel(this UDataRole role, int level)
    {
        init();
        // Same base-plus-increment rule as the mounts; level 1 gives the base value.
        return role.hp + (level - 1) * role.hpInc;
    }
    public static float getAttackByLevel(this UDataRole role, int level)
    {
        init();
        return role.attack + (level - 1) * role.attackInc;
    }
    public static float getDefenseByLevel(this UDataRole role, int level)
    {
        init();
        return role.defence + (level - 1) * role.defenceInc;
    }
}

public static class DataManagerShop
{
    private static List<UDataShop> list = null;

    public static int getCount()
    {
        init();
        return list.Count;
    }
    private static void init()
    {
        if(list == null)
        {
            // Keeps the shop rows from UDataManager.Find as they are.
            list = UDataManager.Find<UDataShop>();
        }
    }
    public static int getIDStart()
    {
        init ();
        return list[0].id;
    }
    public static UDataShop getDataByID(int id)
    {
        init ();
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
    public static List<UDataShop> getDataByCondition(System.Func<UDataShop,bool> iter)
    {
        init();
        List<UDataShop> datas = new List<UDataShop>();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i]))
            {
                datas.Add(list[i]);
            }
        }
        return datas;
    }
}

public static class DataManagerSkill {
    private static List<UDataSkill> list = null;

    public static int getCount()
    {
        init();
        return list.Count;
    }
    private static void init()
    {
        if(list == null)
        {
            list = UDataManager.Find<UDataSkill>();
        }
    }
    public static UDataSkill getDataByID(int id)
    {
        init ();
        for (int i = 0; i < list.Count; i++) 
        {
            if(list[i].id == id)
            {
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Per-level values are comma-separated with level 1 first: with cd "2.5,2,1.5", level 2 gives
    /// 2. The invariant culture makes '.' the decimal point. A level below 1 or past the list's
    /// length throws.
    /// </summary>
    public static float GetCDTimeByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.cd.Split(new char[]{','})[level - 1], CultureInfo.InvariantCulture);
    }
    public static float GetDurationByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.durationStr.Split(new char[]{','})[level - 1], CultureInfo.InvariantCulture);
    }
    public static int GetSkillCountByLevel(this UDataSkill skill, int level)
    {
        // Parsed with int.Parse and no culture, unlike the float fields.
        return int.Parse(skill.countStr.Split(new char[]{','})[level - 1]);
    }
    public static float GetDistanceByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.distanceStr.Split(new char[]{','})[level - 1], CultureInfo.InvariantCulture);
    }
    public static float GetHurtByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.hurtStr.Split(new char[]{','})[level - 1], CultureInfo.InvariantCulture);
    }
    public static List<UDataSkill> getDataByCondition(System.Func<UDataSkill,bool> iter)
    {
        init();
        List<UDataSkill> datas = new List<UDataSkill>();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i]))
            {
                datas.Add(list[i]);
            }
        }
        return datas;
    }
    public static int getIDStart()
    {
        init ();
        return list[0].id;
    }
}

/// <summary>
/// Ownership, counts and levels per item id, kept in the save; prices and payment for table rows.
/// An id's count starts at its item table value, its level at 1.
/// </summary>
public static class DataManager
{
    /// <summary>
    /// Keys are the prefix plus the item id, e.g. "DataManagerCount" and id 5 give
    /// "DataManagerCount5".
    /// </summary>
    public const string c_keyCount = "DataManagerCount";
    public const string c_keyLevel = "DataManagerLevel";

    public static bool isGet(UDataBase data)
    {
        // Owning means a count above 0; null is never owned.
        return data != null && getCount(data.id) > 0;
    }
    public static int getCount(UDataBase data)
    {
        return data == null ? 0 : getCount(data.id);
    }
    public static int getCount(int itemId)
    {
        UDataItem item = DataManagerItem.getDataByID(itemId);
        // With nothing saved, the count is the item table's value for the id, or 0 for an id that
        // is not in it.
        return UPlayerUtils.GetInt(c_keyCount + itemId, item != null ? item.value : 0);
    }
    public static void addCount(UDataItem item, int add)
    {
        addCount(item.id, add);
    }
    public static void addCount(int itemId, int add)
    {
        // Reads the current count and saves it plus add; add may be negative, which is how dealPay
        // spends coins and diamonds.
        UPlayerUtils.Save(c_keyCount + itemId, getCount(itemId) + add);
    }
    public static int getLevel(UDataBase data)
    {
        return data == null ? 0 : getLevel(data.id);
    }
    public static int getLevel(int itemId)
    {
        // A level with nothing saved reads as 1.
        return UPlayerUtils.GetInt(c_keyLevel + itemId, 1);
    }
    /// <summary>
    /// Levels never pass the row's levelMax: adding 99 to a level 2 row with levelMax 5 gives 5.
    /// </summary>
    public static void addLevel(int itemId, int add)
    {
        UPlayerUtils.Save(c_keyLevel + itemId, UnityEngine.Mathf.Min(getLevel(itemId) + add, getLevelMax(itemId)));
    }
    /// <summary>
    /// A missing row (null) counts as at its top level, so nothing offers to upgrade it.
    /// </summary>
    public static bool isMaxLevel(UDataBase data)
    {
        return data == null || getLevel(data.id) >= getLevelMax(data.id);
    }
    private static int getLevelMax(int itemId)
    {
        // Takes levelMax from whichever table getTypeByID picks; items and unknown ids get 1, so
        // addLevel keeps them at level 1.
        switch (getTypeByID(itemId))
        {
            case UDataType.ROLE: return DataManagerRole.getDataByID(itemId).levelMax;
            case UDataType.pet: return DataManagerPetConfig.getDataByID(itemId).levelMax;
            case UDataType.Equip: return DataManagerEquip.getDataByID(itemId).levelMax;
            case UDataType.Wing: return DataManagerWing.getDataByID(itemId).levelMax;
            case UDataType.Mount: return DataManagerMount.getDataByID(itemId).levelMax;
            default: return 1;
        }
    }

    public static UPayItem getPayItem(UDataBase data, UDealPayReason reason, int count = 1)
    {
        // Null data gives null, which dealPay treats as no price configured.
        return data == null ? null : UPaymentConfigManager.GetPayConfigItem(data.id, count, reason, false);
    }

    /// <summary>
    /// A price in coins or diamonds is paid from the save and the row granted at once; with too few
    /// the game tips "...不足" and answers false. A price in money asks the payment service, and the
    /// row is granted only when it answers paid.
    /// </summary>
    public static void dealPay(UDataBase data, UDealPayReason reason, System.Action<bool> callback, int pageId)
    {
        UPayItem payItem = getPayItem(data, reason);
        // Null data also yields a null payItem and returns here, so data is non-null from here on.
        if (payItem == null)
        {
            HowinLog.Error("没有价格配置", data == null ? -1 : data.id, reason);
            callback(false);
            return;
        }
        ULogData logData = ULogData.Get(UPayReason.购买物品, data.id, payItem.count, pageId);
        if (payItem.priceInCoin > 0 || payItem.priceInDiamond > 0)
        {
            // Coin wins when both prices are set: priceInCoin 0 with priceInDiamond 50 spends 50
            // diamonds, while priceInCoin 20 spends 20 coins whatever the diamond price.
            int costId = payItem.priceInCoin > 0 ? (int)EItemID.Coin : (int)EItemID.Diamond;
            int cost = payItem.priceInCoin > 0 ? payItem.priceInCoin : payItem.priceInDiamond;
            if (getCount(costId) < cost)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips(UInnerDataManager.GetItemName(costId) + "不足");
                callback(false);
                return;
            }
            // The spend comes only after the balance check and before the reward and the log, so
            // this path never takes the balance below zero.
            addCount(costId, -cost);
            if (USDKUtils.ULogSender != null)
                USDKUtils.ULogSender.sendConsumeLog(cost, costId, logData);
            payItem.GiveReward();
            callback(true);
        }
        else if (payItem.priceInRMB > 0)
        {
            // The callback runs when the payment service reports back, after this call returns;
            // this branch does not call GiveReward itself.
            UPayment.Instance.StartPayment(data.id, payItem.count, reason, true, (result, chargeId, param) =>
            {
                callback(result.code == UPayResultCode.计费成功);
            }, logData);
        }
        else
        {
            // All three prices are zero, so the row is granted free.
            payItem.GiveReward();
            callback(true);
        }
    }

    /// <summary>
    /// The chosen role (the save's CUR_ROLE_ID), the first owned pet at its current evolution, or
    /// the first owned mount; -1 when that is not owned.
    /// </summary>
    public static int getDataCurrent(UDataType type)
    {
        switch (type)
        {
            case UDataType.Role:
            case UDataType.ROLE:
                // Role1 is used when no role id has been saved; Role and ROLE are handled alike.
                int roleId = UPlayerUtils.GetInt("CUR_ROLE_ID", (int)ItemIDCustom.Role1);
                return isGet(DataManagerRole.getDataByID(roleId)) ? roleId : -1;
            case UDataType.Pet:
            case UDataType.pet:
                // pet.getPetCurrent() == pet keeps only each chain's current form, so an owned
                // lower form already outgrown is skipped.
                List<UDataPetConfig> pets = DataManagerPetConfig.getDataByCondition((pet) => isGet(pet) && pet.getPetCurrent() == pet);
                return pets.Count > 0 ? pets[0].id : -1;
            case UDataType.Mount:
                List<UDataMountConfig> mounts = DataManagerMount.getDataByCondition((mount) => isGet(mount));
                return mounts.Count > 0 ? mounts[0].id : -1;
        }
        return -1;
    }

    /// <summary>
    /// The kind of an item id, by the table that holds it.
    /// </summary>
    public static UDataType getTypeByID(int itemId)
    {
        // Tables are checked in this order and the first hit wins, so an id present in two tables
        // takes the earlier kind; getLevelMax depends on this.
        if (DataManagerRole.getDataByID(itemId) != null) return UDataType.ROLE;
        if (DataManagerPetConfig.getDataByID(itemId) != null) return UDataType.pet;
        if (DataManagerEquip.getDataByID(itemId) != null) return UDataType.Equip;
        if (DataManagerWing.getDataByID(itemId) != null) return UDataType.Wing;
        if (DataManagerMount.getDataByID(itemId) != null) return UDataType.Mount;
        if (DataManagerItem.getDataByID(itemId) != null) return UDataType.UDataItem;
        return UDataType.未定义;
    }
}
