/*
 * Loads a comma-separated text table into a dictionary keyed by id during Awake, and serves
 * lookups through GetObjectInfoById. The columns a row has depend on its id: ids 101-999 have a
 * name plus a price or English name, ids above 1000 have type, name and combat values, and ids
 * 3001, 3003, 6001 and 8001 each have their own layout. Other scripts read the Weapons records for
 * sprites, ammo figures and prices.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 武器信息控制脚本，用来在背包中使用物资进行武器生成相应的武器
/// 通讯武器信息对应表（武器信息根据背包中的ID值来生成）
/// </summary>
public class WeaponController : MonoBehaviour
{
	/// <summary>
	/// The instance.静态实例
	/// </summary>
	public static WeaponController Instance;
	/// <summary>
	/// 武器信息文件
	/// </summary>
	public TextAsset Text;
	private Dictionary<int, Weapons> _weapon = new Dictionary<int, Weapons> ();


	void Awake ()
	{
		//赋值当前静态实例
		Instance = this;
        // Loading in Awake fills the table before Start runs on scene objects such as UseItem,
        // which look items up there.
        ReadInfo();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// 根据ID获取武器信息
	/// </summary>
	public Weapons GetObjectInfoById (int id)
	{
		// An unknown id gives null rather than throwing, so callers that read fields from the
		// result need the id to exist.
		Weapons weapons = null;
		_weapon.TryGetValue (id, out weapons);
		return weapons;
	}

	/// <summary>
	/// 读取武器信息文件
	/// </summary>
	private void ReadInfo ()
	{
		//使用换行符
		string[] strs = Text.text.Split ('\n');
		for (int i = 0; i < strs.Length; i++)
		{
			// Removing carriage returns lets files with Windows line endings parse the same way,
			// without a trailing \r on the last field.
			strs[i] = strs[i].Replace ("\r", string.Empty);
		}

		//逐行读取
		for (int i = 0; i < strs.Length; i++)
		{
			// Blank lines are skipped, including the empty string left after a final newline.
			if (string.IsNullOrEmpty (strs[i]))
				continue;
			//按照逗号分隔成字符串组
			string[] s = strs[i].Split (',');
			// A row with fewer fields than its id's layout needs throws IndexOutOfRangeException,
			// and later lines are then not loaded.
			Weapons weapons = new Weapons ();
			//id的值为数组的第一个
			int id = int.Parse (s[0]);
			weapons.Id = id;
			// For ids above 1000, column 1 is the type and column 2 the name, which also serves as
			// the icon name.
			if (id > 1000)
			{
				weapons.WeaponType = int.Parse(s[1]);
				weapons.Name = s[2];
				weapons.Iconame = s[2];
			}
            // Ids 101-999 have the name in column 1, then price and English name below 800, or
            // only the English name from 800 up. Ids of 1000, or 100 and below, get only Id set.
            if(id > 100 && id < 1000)
            {
                weapons.Name = s[1];
                if (id < 800)
                {
                    weapons.Price = int.Parse(s[2]);
                    weapons.Ename = s[3];
                }
                else
                {
                    weapons.Ename = s[2];
                }
            }
			//非拳头
			if (id != 8001 && id > 1000)
			{
				// Every row above 1000 except 8001 shares columns 3-10: Damage, Clip, Clips,
				// Rate1, Rate2 and Bpos1-3. Floats are parsed with the invariant culture, so '.'
				// is the decimal separator whatever the system locale.
				weapons.Damage = float.Parse (s[3], CultureInfo.InvariantCulture);
				weapons.Clip = int.Parse (s[4]);
				weapons.Clips = int.Parse (s[5]);
				weapons.Rate1 = float.Parse (s[6], CultureInfo.InvariantCulture);
				weapons.Rate2 = float.Parse (s[7], CultureInfo.InvariantCulture);
				//child的物体
				weapons.Bpos1 = float.Parse (s[8], CultureInfo.InvariantCulture);
				weapons.Bpos2 = float.Parse (s[9], CultureInfo.InvariantCulture);
				weapons.Bpos3 = float.Parse (s[10], CultureInfo.InvariantCulture);

			}
			// Rows 3001 and 3003 need 29 columns (0-28): Bpos4-6, Spos1-6, Index, Gpos1-3,
			// Grot1-3, Price and Ename.
			if (id == 3001 || id == 3003)
			{
				//child的物体
				weapons.Bpos4 = float.Parse (s[11], CultureInfo.InvariantCulture);
				weapons.Bpos5 = float.Parse (s[12], CultureInfo.InvariantCulture);
				weapons.Bpos6 = float.Parse (s[13], CultureInfo.InvariantCulture);

				weapons.Spos1 = float.Parse (s[14], CultureInfo.InvariantCulture);
				weapons.Spos2 = float.Parse (s[15], CultureInfo.InvariantCulture);
				weapons.Spos3 = float.Parse (s[16], CultureInfo.InvariantCulture);
				weapons.Spos4 = float.Parse (s[17], CultureInfo.InvariantCulture);
				weapons.Spos5 = float.Parse (s[18], CultureInfo.InvariantCulture);
				weapons.Spos6 = float.Parse (s[19], CultureInfo.InvariantCulture);
				//索引值
				weapons.Index = int.Parse (s[20]);
				//索引值的物体(位置，角度)
				weapons.Gpos1 = float.Parse (s[21], CultureInfo.InvariantCulture);
				weapons.Gpos2 = float.Parse (s[22], CultureInfo.InvariantCulture);
				weapons.Gpos3 = float.Parse (s[23], CultureInfo.InvariantCulture);
				weapons.Grot1 = float.Parse (s[24], CultureInfo.InvariantCulture);
				weapons.Grot2 = float.Parse (s[25], CultureInfo.InvariantCulture);
				weapons.Grot3 = float.Parse (s[26], CultureInfo.InvariantCulture);
                weapons.Price = int.Parse(s[27]);
                weapons.Ename = s[28];

            }
			else if (id == 6001)
			{
				//child的物体
				weapons.Bpos4 = float.Parse (s[11], CultureInfo.InvariantCulture);
				// Row 6001 needs 41 columns (0-40): Bpos4-12 at 11-19, Spos1-12 at 20-31, Index at
				// 32, Gpos and Grot at 33-38, Price at 39, Ename at 40.
				weapons.Bpos5 = float.Parse (s[12], CultureInfo.InvariantCulture);
				weapons.Bpos6 = float.Parse (s[13], CultureInfo.InvariantCulture);
				weapons.Bpos7 = float.Parse (s[14], CultureInfo.InvariantCulture);
				weapons.Bpos8 = float.Parse (s[15], CultureInfo.InvariantCulture);
				weapons.Bpos9 = float.Parse (s[16], CultureInfo.InvariantCulture);
				weapons.Bpos10 = float.Parse (s[17], CultureInfo.InvariantCulture);
				weapons.Bpos11 = float.Parse (s[18], CultureInfo.InvariantCulture);
				weapons.Bpos12 = float.Parse (s[19], CultureInfo.InvariantCulture);

				//索引值的物体的子类
				weapons.Spos1 = float.Parse (s[20], CultureInfo.InvariantCulture);
				weapons.Spos2 = float.Parse (s[21], CultureInfo.InvariantCulture);
				weapons.Spos3 = float.Parse (s[22], CultureInfo.InvariantCulture);
				weapons.Spos4 = float.Parse (s[23], CultureInfo.InvariantCulture);
				weapons.Spos5 = float.Parse (s[24], CultureInfo.InvariantCulture);
				weapons.Spos6 = float.Parse (s[25], CultureInfo.InvariantCulture);
				weapons.Spos7 = float.Parse (s[26], CultureInfo.InvariantCulture);
				weapons.Spos8 = float.Parse (s[27], CultureInfo.InvariantCulture);
				weapons.Spos9 = float.Parse (s[28], CultureInfo.InvariantCulture);
				weapons.Spos10 = float.Parse (s[29], CultureInfo.InvariantCulture);
				weapons.Spos11 = float.Parse (s[30], CultureInfo.InvariantCulture);
				weapons.Spos12 = float.Parse (s[31], CultureInfo.InvariantCulture);
				//索引值
				weapons.Index = int.Parse (s[32]);
				//索引值的物体(位置，角度)
				weapons.Gpos1 = float.Parse (s[33], CultureInfo.InvariantCulture);
				weapons.Gpos2 = float.Parse (s[34], CultureInfo.InvariantCulture);
				weapons.Gpos3 = float.Parse (s[35], CultureInfo.InvariantCulture);
				weapons.Grot1 = float.Parse (s[36], CultureInfo.InvariantCulture);
				weapons.Grot2 = float.Parse (s[37], CultureInfo.InvariantCulture);
				weapons.Grot3 = float.Parse (s[38], CultureInfo.InvariantCulture);
                weapons.Price = int.Parse(s[39]);
                weapons.Ename = s[40];
			}
			//拳头
			else if (id == 8001)
			{
				//索引值
				weapons.Index = int.Parse (s[3]);
				//索引值的物体(位置，角度)
				weapons.Gpos1 = float.Parse (s[4], CultureInfo.InvariantCulture);
				weapons.Gpos2 = float.Parse (s[5], CultureInfo.InvariantCulture);
				weapons.Gpos3 = float.Parse (s[6], CultureInfo.InvariantCulture);
				weapons.Grot1 = float.Parse (s[7], CultureInfo.InvariantCulture);
				weapons.Grot2 = float.Parse (s[8], CultureInfo.InvariantCulture);
				weapons.Grot3 = float.Parse (s[9], CultureInfo.InvariantCulture);
                // Row 8001 skips the shared columns and reads Index and Gpos/Grot from 3-9 and
                // Ename from 10; it has no price column, so Price stays 0.
                weapons.Ename = s[10];

            }
            else if(id > 1000)
            {
                // Any other id above 1000 needs 23 columns (0-22): Spos1-3 at 11-13, Index at 14,
                // Gpos/Grot at 15-20, Price at 21, Ename at 22.
                weapons.Spos1 = float.Parse (s[11], CultureInfo.InvariantCulture);
                weapons.Spos2 = float.Parse (s[12], CultureInfo.InvariantCulture);
                weapons.Spos3 = float.Parse (s[13], CultureInfo.InvariantCulture);
                //索引值
                weapons.Index = int.Parse (s[14]);
                //索引值的物体(位置，角度)
                weapons.Gpos1 = float.Parse (s[15], CultureInfo.InvariantCulture);
                weapons.Gpos2 = float.Parse (s[16], CultureInfo.InvariantCulture);
                weapons.Gpos3 = float.Parse (s[17], CultureInfo.InvariantCulture);
                weapons.Grot1 = float.Parse (s[18], CultureInfo.InvariantCulture);
                weapons.Grot2 = float.Parse (s[19], CultureInfo.InvariantCulture);
                weapons.Grot3 = float.Parse (s[20], CultureInfo.InvariantCulture);
                weapons.Price = int.Parse(s[21]);
                weapons.Ename = s[22];
            }

            // Dictionary.Add throws ArgumentException on a repeated id, which also stops the load.
            _weapon.Add (id, weapons);
		}
	}

	/// <summary>
	/// 武器类
	/// </summary>
	public class Weapons
	{
		/// <summary>
		/// 武器ID
		/// </summary>
		public int Id;
		/// <summary>
		/// 武器类型
		/// </summary>
		public int WeaponType;
		//获取出名称
		public string Name;
        //获取icon
        public string Iconame;
        //伤害
        public float Damage;
		/// <summary>
		/// Clip through Bpos3 are filled only for ids above 1000 other than 8001, and stay 0
		/// elsewhere.
		/// </summary>
		public int Clip;
		public int Clips;
		public float Rate1;
		public float Rate2;
		public float Bpos1;
		public float Bpos2;
		public float Bpos3;
		/// <summary>
		/// Bpos4-6 are read only for 3001, 3003 and 6001, and Bpos7-12 only for 6001.
		/// </summary>
		public float Bpos4;
		public float Bpos5;
		public float Bpos6;
		public float Bpos7;
		public float Bpos8;
		public float Bpos9;
		public float Bpos10;
		public float Bpos11;
		public float Bpos12;
		/// <summary>
		/// Spos1-3 come from every row above 1000 except 8001, Spos4-6 only from 3001, 3003 and
		/// 6001, and Spos7-12 only from 6001.
		/// </summary>
		public float Spos1;
		public float Spos2;
		public float Spos3;
		public float Spos4;
		public float Spos5;
		public float Spos6;
		public float Spos7;
		public float Spos8;
		public float Spos9;
		public float Spos10;
		public float Spos11;
		public float Spos12;
		//武器物品在备用栏中的位置
		public int Index;
		//武器物品在备用栏中显示的位置
		public float Gpos1;
		public float Gpos2;
		public float Gpos3;
		//武器物品在备用栏中显示的角度
		public float Grot1;
		public float Grot2;
		public float Grot3;
		public float Reload;
        //价格
        public int Price;
        //武器物体的英文名
        public string Ename;
	}
}
