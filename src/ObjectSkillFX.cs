/*
 * Holds one row of a 146-column CSV table: an int, a string, a second int, a bool and two strings,
 * then twenty identical seven-column groups numbered 0 to 19. Each group holds a float, two
 * strings, a float, two strings and a float. ReadData fills the object from the current record of
 * a CsvHelper CsvReader. GetValueAtIndex reads any column back by its position as a boxed object,
 * and CopyTo writes every column into another instance. All three methods, the byte constants and
 * the //n notes on the fields share one column numbering, so adding, removing or moving a column
 * means editing each of them together.
 */
using CsvHelper;
using System.IO.Compression;

/// <summary>
/// Lets Unity serialize instances of this plain class when they appear as fields of other
/// serialized objects. Only the private fields marked SerializeField below are stored, not the
/// properties.
/// </summary>
[System.Serializable]
public class ObjectSkillFX
{
// ========================================================
		public const byte iObjectId = 0;  
		public const byte iObjectPrefeb = 1;  
		public const byte iSkillId = 2;  
		/// <summary>
		/// The six leading positions use three kinds of conversion in ReadData:
		/// DataFunc.ConvertHexU32 at 0 and 2, bool at 3, and string at 1, 4 and 5.
		/// </summary>
		public const byte iHit01 = 3;  
		public const byte iCastFxPrefeb = 4;  
		public const byte iCastSound = 5;  
		/// <summary>
		/// Start of group 0. Every later group keeps the same seven-slot order: ProjectileFrame,
		/// Projectile, ProjectileSound, FinishFrame, FinishFxPrefeb, FinishSound, DamagedFrame. So
		/// for any position p from 6 up, the group is (p − 6) / 7 and the slot is (p − 6) mod 7.
		/// </summary>
		public const byte iProjectileFrame0 = 6;  
		public const byte iProjectile0 = 7;  
		public const byte iProjectileSound0 = 8;  
		public const byte iFinishFrame0 = 9;  
		public const byte iFinishFxPrefeb0 = 10;  
		public const byte iFinishSound0 = 11;  
		public const byte iDamagedFrame0 = 12;  
		public const byte iProjectileFrame1 = 13;  
		public const byte iProjectile1 = 14;  
		public const byte iProjectileSound1 = 15;  
		public const byte iFinishFrame1 = 16;  
		public const byte iFinishFxPrefeb1 = 17;  
		public const byte iFinishSound1 = 18;  
		public const byte iDamagedFrame1 = 19;  
		public const byte iProjectileFrame2 = 20;  
		public const byte iProjectile2 = 21;  
		public const byte iProjectileSound2 = 22;  
		public const byte iFinishFrame2 = 23;  
		public const byte iFinishFxPrefeb2 = 24;  
		public const byte iFinishSound2 = 25;  
		public const byte iDamagedFrame2 = 26;  
		public const byte iProjectileFrame3 = 27;  
		public const byte iProjectile3 = 28;  
		public const byte iProjectileSound3 = 29;  
		public const byte iFinishFrame3 = 30;  
		public const byte iFinishFxPrefeb3 = 31;  
		public const byte iFinishSound3 = 32;  
		public const byte iDamagedFrame3 = 33;  
		public const byte iProjectileFrame4 = 34;  
		public const byte iProjectile4 = 35;  
		public const byte iProjectileSound4 = 36;  
		public const byte iFinishFrame4 = 37;  
		public const byte iFinishFxPrefeb4 = 38;  
		public const byte iFinishSound4 = 39;  
		public const byte iDamagedFrame4 = 40;  
		public const byte iProjectileFrame5 = 41;  
		public const byte iProjectile5 = 42;  
		public const byte iProjectileSound5 = 43;  
		public const byte iFinishFrame5 = 44;  
		public const byte iFinishFxPrefeb5 = 45;  
		public const byte iFinishSound5 = 46;  
		public const byte iDamagedFrame5 = 47;  
		public const byte iProjectileFrame6 = 48;  
		public const byte iProjectile6 = 49;  
		public const byte iProjectileSound6 = 50;  
		public const byte iFinishFrame6 = 51;  
		public const byte iFinishFxPrefeb6 = 52;  
		public const byte iFinishSound6 = 53;  
		public const byte iDamagedFrame6 = 54;  
		public const byte iProjectileFrame7 = 55;  
		public const byte iProjectile7 = 56;  
		public const byte iProjectileSound7 = 57;  
		public const byte iFinishFrame7 = 58;  
		public const byte iFinishFxPrefeb7 = 59;  
		public const byte iFinishSound7 = 60;  
		public const byte iDamagedFrame7 = 61;  
		public const byte iProjectileFrame8 = 62;  
		public const byte iProjectile8 = 63;  
		public const byte iProjectileSound8 = 64;  
		public const byte iFinishFrame8 = 65;  
		public const byte iFinishFxPrefeb8 = 66;  
		public const byte iFinishSound8 = 67;  
		public const byte iDamagedFrame8 = 68;  
		public const byte iProjectileFrame9 = 69;  
		public const byte iProjectile9 = 70;  
		public const byte iProjectileSound9 = 71;  
		public const byte iFinishFrame9 = 72;  
		public const byte iFinishFxPrefeb9 = 73;  
		public const byte iFinishSound9 = 74;  
		public const byte iDamagedFrame9 = 75;  
		public const byte iProjectileFrame10 = 76;  
		public const byte iProjectile10 = 77;  
		public const byte iProjectileSound10 = 78;  
		public const byte iFinishFrame10 = 79;  
		public const byte iFinishFxPrefeb10 = 80;  
		public const byte iFinishSound10 = 81;  
		public const byte iDamagedFrame10 = 82;  
		public const byte iProjectileFrame11 = 83;  
		public const byte iProjectile11 = 84;  
		public const byte iProjectileSound11 = 85;  
		public const byte iFinishFrame11 = 86;  
		public const byte iFinishFxPrefeb11 = 87;  
		public const byte iFinishSound11 = 88;  
		public const byte iDamagedFrame11 = 89;  
		public const byte iProjectileFrame12 = 90;  
		public const byte iProjectile12 = 91;  
		public const byte iProjectileSound12 = 92;  
		public const byte iFinishFrame12 = 93;  
		public const byte iFinishFxPrefeb12 = 94;  
		public const byte iFinishSound12 = 95;  
		public const byte iDamagedFrame12 = 96;  
		public const byte iProjectileFrame13 = 97;  
		public const byte iProjectile13 = 98;  
		public const byte iProjectileSound13 = 99;  
		public const byte iFinishFrame13 = 100;  
		public const byte iFinishFxPrefeb13 = 101;  
		public const byte iFinishSound13 = 102;  
		public const byte iDamagedFrame13 = 103;  
		public const byte iProjectileFrame14 = 104;  
		public const byte iProjectile14 = 105;  
		public const byte iProjectileSound14 = 106;  
		public const byte iFinishFrame14 = 107;  
		public const byte iFinishFxPrefeb14 = 108;  
		public const byte iFinishSound14 = 109;  
		public const byte iDamagedFrame14 = 110;  
		public const byte iProjectileFrame15 = 111;  
		public const byte iProjectile15 = 112;  
		public const byte iProjectileSound15 = 113;  
		public const byte iFinishFrame15 = 114;  
		public const byte iFinishFxPrefeb15 = 115;  
		public const byte iFinishSound15 = 116;  
		public const byte iDamagedFrame15 = 117;  
		public const byte iProjectileFrame16 = 118;  
		public const byte iProjectile16 = 119;  
		public const byte iProjectileSound16 = 120;  
		public const byte iFinishFrame16 = 121;  
		public const byte iFinishFxPrefeb16 = 122;  
		public const byte iFinishSound16 = 123;  
		public const byte iDamagedFrame16 = 124;  
		public const byte iProjectileFrame17 = 125;  
		public const byte iProjectile17 = 126;  
		public const byte iProjectileSound17 = 127;  
		public const byte iFinishFrame17 = 128;  
		public const byte iFinishFxPrefeb17 = 129;  
		public const byte iFinishSound17 = 130;  
		public const byte iDamagedFrame17 = 131;  
		public const byte iProjectileFrame18 = 132;  
		public const byte iProjectile18 = 133;  
		public const byte iProjectileSound18 = 134;  
		public const byte iFinishFrame18 = 135;  
		public const byte iFinishFxPrefeb18 = 136;  
		public const byte iFinishSound18 = 137;  
		public const byte iDamagedFrame18 = 138;  
		/// <summary>
		/// Group 19 ends at 145, the highest position any method handles. Because each constant is
		/// a byte, positions must stay within 0 to 255. That leaves room for groups up to 34, whose
		/// last column is 6 + 7·34 + 6 = 250, while group 35 would need 6 + 7·35 + 6 = 257.
		/// </summary>
		public const byte iProjectileFrame19 = 139;  
		public const byte iProjectile19 = 140;  
		public const byte iProjectileSound19 = 141;  
		public const byte iFinishFrame19 = 142;  
		public const byte iFinishFxPrefeb19 = 143;  
		public const byte iFinishSound19 = 144;  
		/// <summary>
		/// This is the highest position; no constant holds the column count, which is
		/// iDamagedFrame19 + 1 = 146.
		/// </summary>
		public const byte iDamagedFrame19 = 145;  
// ========================================================
	
		[UnityEngine.SerializeField]
		private int _objectId;//0
		/// <summary>
		/// Each value lives in a private field that Unity serializes because of SerializeField;
		/// this block starts with _objectId just above. Unity matches saved data to these fields by
		/// name, so renaming a field drops values already saved under the old name. The //n note
		/// after each field is its column position and agrees with the i-constants.
		/// </summary>
		[UnityEngine.SerializeField]
		private string _objectPrefeb;//1
		[UnityEngine.SerializeField]
		private int _skillId;//2
		/// <summary>
		/// The only bool column. ReadData converts its text with CsvHelper's bool conversion at
		/// position 3, and a cell that conversion rejects throws rather than defaulting to false.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool _hit01;//3
		[UnityEngine.SerializeField]
		private string _castFxPrefeb;//4
		[UnityEngine.SerializeField]
		private string _castSound;//5
		/// <summary>
		/// Group 0 begins here. The three Frame fields of every group are floats read with
		/// GetField&lt;float&gt;, so fractional values are kept. A cell that does not convert to
		/// float makes ReadData throw at that position.
		/// </summary>
		[UnityEngine.SerializeField]
		private float _projectileFrame0;//6
		/// <summary>
		/// String columns are stored as CsvHelper returns them. ReadData adds no trimming or other
		/// processing of its own, so an empty cell is stored as whatever GetField&lt;string&gt;
		/// yields for it.
		/// </summary>
		[UnityEngine.SerializeField]
		private string _projectile0;//7
		[UnityEngine.SerializeField]
		private string _projectileSound0;//8
		[UnityEngine.SerializeField]
		private float _finishFrame0;//9
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb0;//10
		[UnityEngine.SerializeField]
		private string _finishSound0;//11
		/// <summary>
		/// Last slot of group 0, position 12. The next field, _projectileFrame1 at position 13,
		/// starts group 1.
		/// </summary>
		[UnityEngine.SerializeField]
		private float _damagedFrame0;//12
		[UnityEngine.SerializeField]
		private float _projectileFrame1;//13
		[UnityEngine.SerializeField]
		private string _projectile1;//14
		[UnityEngine.SerializeField]
		private string _projectileSound1;//15
		[UnityEngine.SerializeField]
		private float _finishFrame1;//16
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb1;//17
		[UnityEngine.SerializeField]
		private string _finishSound1;//18
		[UnityEngine.SerializeField]
		private float _damagedFrame1;//19
		[UnityEngine.SerializeField]
		private float _projectileFrame2;//20
		[UnityEngine.SerializeField]
		private string _projectile2;//21
		[UnityEngine.SerializeField]
		private string _projectileSound2;//22
		[UnityEngine.SerializeField]
		private float _finishFrame2;//23
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb2;//24
		[UnityEngine.SerializeField]
		private string _finishSound2;//25
		[UnityEngine.SerializeField]
		private float _damagedFrame2;//26
		[UnityEngine.SerializeField]
		private float _projectileFrame3;//27
		[UnityEngine.SerializeField]
		private string _projectile3;//28
		[UnityEngine.SerializeField]
		private string _projectileSound3;//29
		[UnityEngine.SerializeField]
		private float _finishFrame3;//30
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb3;//31
		[UnityEngine.SerializeField]
		private string _finishSound3;//32
		[UnityEngine.SerializeField]
		private float _damagedFrame3;//33
		[UnityEngine.SerializeField]
		private float _projectileFrame4;//34
		[UnityEngine.SerializeField]
		private string _projectile4;//35
		[UnityEngine.SerializeField]
		private string _projectileSound4;//36
		[UnityEngine.SerializeField]
		private float _finishFrame4;//37
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb4;//38
		[UnityEngine.SerializeField]
		private string _finishSound4;//39
		[UnityEngine.SerializeField]
		private float _damagedFrame4;//40
		[UnityEngine.SerializeField]
		private float _projectileFrame5;//41
		[UnityEngine.SerializeField]
		private string _projectile5;//42
		[UnityEngine.SerializeField]
		private string _projectileSound5;//43
		[UnityEngine.SerializeField]
		private float _finishFrame5;//44
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb5;//45
		[UnityEngine.SerializeField]
		private string _finishSound5;//46
		[UnityEngine.SerializeField]
		private float _damagedFrame5;//47
		[UnityEngine.SerializeField]
		private float _projectileFrame6;//48
		[UnityEngine.SerializeField]
		private string _projectile6;//49
		[UnityEngine.SerializeField]
		private string _projectileSound6;//50
		[UnityEngine.SerializeField]
		private float _finishFrame6;//51
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb6;//52
		[UnityEngine.SerializeField]
		private string _finishSound6;//53
		[UnityEngine.SerializeField]
		private float _damagedFrame6;//54
		[UnityEngine.SerializeField]
		private float _projectileFrame7;//55
		[UnityEngine.SerializeField]
		private string _projectile7;//56
		[UnityEngine.SerializeField]
		private string _projectileSound7;//57
		[UnityEngine.SerializeField]
		private float _finishFrame7;//58
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb7;//59
		[UnityEngine.SerializeField]
		private string _finishSound7;//60
		[UnityEngine.SerializeField]
		private float _damagedFrame7;//61
		[UnityEngine.SerializeField]
		private float _projectileFrame8;//62
		[UnityEngine.SerializeField]
		private string _projectile8;//63
		[UnityEngine.SerializeField]
		private string _projectileSound8;//64
		[UnityEngine.SerializeField]
		private float _finishFrame8;//65
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb8;//66
		[UnityEngine.SerializeField]
		private string _finishSound8;//67
		[UnityEngine.SerializeField]
		private float _damagedFrame8;//68
		[UnityEngine.SerializeField]
		private float _projectileFrame9;//69
		[UnityEngine.SerializeField]
		private string _projectile9;//70
		[UnityEngine.SerializeField]
		private string _projectileSound9;//71
		[UnityEngine.SerializeField]
		private float _finishFrame9;//72
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb9;//73
		[UnityEngine.SerializeField]
		private string _finishSound9;//74
		[UnityEngine.SerializeField]
		private float _damagedFrame9;//75
		[UnityEngine.SerializeField]
		private float _projectileFrame10;//76
		[UnityEngine.SerializeField]
		private string _projectile10;//77
		[UnityEngine.SerializeField]
		private string _projectileSound10;//78
		[UnityEngine.SerializeField]
		private float _finishFrame10;//79
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb10;//80
		[UnityEngine.SerializeField]
		private string _finishSound10;//81
		[UnityEngine.SerializeField]
		private float _damagedFrame10;//82
		[UnityEngine.SerializeField]
		private float _projectileFrame11;//83
		[UnityEngine.SerializeField]
		private string _projectile11;//84
		[UnityEngine.SerializeField]
		private string _projectileSound11;//85
		[UnityEngine.SerializeField]
		private float _finishFrame11;//86
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb11;//87
		[UnityEngine.SerializeField]
		private string _finishSound11;//88
		[UnityEngine.SerializeField]
		private float _damagedFrame11;//89
		[UnityEngine.SerializeField]
		private float _projectileFrame12;//90
		[UnityEngine.SerializeField]
		private string _projectile12;//91
		[UnityEngine.SerializeField]
		private string _projectileSound12;//92
		[UnityEngine.SerializeField]
		private float _finishFrame12;//93
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb12;//94
		[UnityEngine.SerializeField]
		private string _finishSound12;//95
		[UnityEngine.SerializeField]
		private float _damagedFrame12;//96
		[UnityEngine.SerializeField]
		private float _projectileFrame13;//97
		[UnityEngine.SerializeField]
		private string _projectile13;//98
		[UnityEngine.SerializeField]
		private string _projectileSound13;//99
		[UnityEngine.SerializeField]
		private float _finishFrame13;//100
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb13;//101
		[UnityEngine.SerializeField]
		private string _finishSound13;//102
		[UnityEngine.SerializeField]
		private float _damagedFrame13;//103
		[UnityEngine.SerializeField]
		private float _projectileFrame14;//104
		[UnityEngine.SerializeField]
		private string _projectile14;//105
		[UnityEngine.SerializeField]
		private string _projectileSound14;//106
		[UnityEngine.SerializeField]
		private float _finishFrame14;//107
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb14;//108
		[UnityEngine.SerializeField]
		private string _finishSound14;//109
		[UnityEngine.SerializeField]
		private float _damagedFrame14;//110
		[UnityEngine.SerializeField]
		private float _projectileFrame15;//111
		[UnityEngine.SerializeField]
		private string _projectile15;//112
		[UnityEngine.SerializeField]
		private string _projectileSound15;//113
		[UnityEngine.SerializeField]
		private float _finishFrame15;//114
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb15;//115
		[UnityEngine.SerializeField]
		private string _finishSound15;//116
		[UnityEngine.SerializeField]
		private float _damagedFrame15;//117
		[UnityEngine.SerializeField]
		private float _projectileFrame16;//118
		[UnityEngine.SerializeField]
		private string _projectile16;//119
		[UnityEngine.SerializeField]
		private string _projectileSound16;//120
		[UnityEngine.SerializeField]
		private float _finishFrame16;//121
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb16;//122
		[UnityEngine.SerializeField]
		private string _finishSound16;//123
		[UnityEngine.SerializeField]
		private float _damagedFrame16;//124
		[UnityEngine.SerializeField]
		private float _projectileFrame17;//125
		[UnityEngine.SerializeField]
		private string _projectile17;//126
		[UnityEngine.SerializeField]
		private string _projectileSound17;//127
		[UnityEngine.SerializeField]
		private float _finishFrame17;//128
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb17;//129
		[UnityEngine.SerializeField]
		private string _finishSound17;//130
		[UnityEngine.SerializeField]
		private float _damagedFrame17;//131
		[UnityEngine.SerializeField]
		private float _projectileFrame18;//132
		[UnityEngine.SerializeField]
		private string _projectile18;//133
		[UnityEngine.SerializeField]
		private string _projectileSound18;//134
		[UnityEngine.SerializeField]
		private float _finishFrame18;//135
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb18;//136
		[UnityEngine.SerializeField]
		private string _finishSound18;//137
		[UnityEngine.SerializeField]
		private float _damagedFrame18;//138
		[UnityEngine.SerializeField]
		private float _projectileFrame19;//139
		[UnityEngine.SerializeField]
		private string _projectile19;//140
		[UnityEngine.SerializeField]
		private string _projectileSound19;//141
		[UnityEngine.SerializeField]
		private float _finishFrame19;//142
		[UnityEngine.SerializeField]
		private string _finishFxPrefeb19;//143
		[UnityEngine.SerializeField]
		private string _finishSound19;//144
		/// <summary>
		/// Last stored column, position 145. The object holds 146 values: 6 leading ones plus 20
		/// groups of 7.
		/// </summary>
		[UnityEngine.SerializeField]
		private float _damagedFrame19;//145

		/// <summary>
		/// These properties only read and write their backing fields, with no validation or change
		/// notification. ReadData and CopyTo assign through these setters, so any logic added to a
		/// setter also runs on every row load and every copy.
		/// </summary>
		public int objectId
		{
			get
			{
				return _objectId;
			}
			set
			{
				_objectId = value;
			}
		}
	
		public string objectPrefeb
		{
			get
			{
				return _objectPrefeb;
			}
			set
			{
				_objectPrefeb = value;
			}
		}
	
		/// <summary>
		/// Loaded at position 2 through the same DataFunc.ConvertHexU32 call as objectId, not
		/// through GetField&lt;int&gt;. The two int columns therefore follow that helper's parsing,
		/// not CsvHelper's int conversion.
		/// </summary>
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}
	
		public bool hit01
		{
			get
			{
				return _hit01;
			}
			set
			{
				_hit01 = value;
			}
		}
	
		public string castFxPrefeb
		{
			get
			{
				return _castFxPrefeb;
			}
			set
			{
				_castFxPrefeb = value;
			}
		}
	
		public string castSound
		{
			get
			{
				return _castSound;
			}
			set
			{
				_castSound = value;
			}
		}
	
		/// <summary>
		/// From here the properties follow the group layout. The property for group k, slot s is
		/// read from position 6 + 7k + s in ReadData, and GetValueAtIndex returns it for that same
		/// index.
		/// </summary>
		public float projectileFrame0
		{
			get
			{
				return _projectileFrame0;
			}
			set
			{
				_projectileFrame0 = value;
			}
		}
	
		public string projectile0
		{
			get
			{
				return _projectile0;
			}
			set
			{
				_projectile0 = value;
			}
		}
	
		public string projectileSound0
		{
			get
			{
				return _projectileSound0;
			}
			set
			{
				_projectileSound0 = value;
			}
		}
	
		public float finishFrame0
		{
			get
			{
				return _finishFrame0;
			}
			set
			{
				_finishFrame0 = value;
			}
		}
	
		public string finishFxPrefeb0
		{
			get
			{
				return _finishFxPrefeb0;
			}
			set
			{
				_finishFxPrefeb0 = value;
			}
		}
	
		public string finishSound0
		{
			get
			{
				return _finishSound0;
			}
			set
			{
				_finishSound0 = value;
			}
		}
	
		public float damagedFrame0
		{
			get
			{
				return _damagedFrame0;
			}
			set
			{
				_damagedFrame0 = value;
			}
		}
	
		public float projectileFrame1
		{
			get
			{
				return _projectileFrame1;
			}
			set
			{
				_projectileFrame1 = value;
			}
		}
	
		public string projectile1
		{
			get
			{
				return _projectile1;
			}
			set
			{
				_projectile1 = value;
			}
		}
	
		public string projectileSound1
		{
			get
			{
				return _projectileSound1;
			}
			set
			{
				_projectileSound1 = value;
			}
		}
	
		public float finishFrame1
		{
			get
			{
				return _finishFrame1;
			}
			set
			{
				_finishFrame1 = value;
			}
		}
	
		public string finishFxPrefeb1
		{
			get
			{
				return _finishFxPrefeb1;
			}
			set
			{
				_finishFxPrefeb1 = value;
			}
		}
	
		public string finishSound1
		{
			get
			{
				return _finishSound1;
			}
			set
			{
				_finishSound1 = value;
			}
		}
	
		public float damagedFrame1
		{
			get
			{
				return _damagedFrame1;
			}
			set
			{
				_damagedFrame1 = value;
			}
		}
	
		public float projectileFrame2
		{
			get
			{
				return _projectileFrame2;
			}
			set
			{
				_projectileFrame2 = value;
			}
		}
	
		public string projectile2
		{
			get
			{
				return _projectile2;
			}
			set
			{
				_projectile2 = value;
			}
		}
	
		public string projectileSound2
		{
			get
			{
				return _projectileSound2;
			}
			set
			{
				_projectileSound2 = value;
			}
		}
	
		public float finishFrame2
		{
			get
			{
				return _finishFrame2;
			}
			set
			{
				_finishFrame2 = value;
			}
		}
	
		public string finishFxPrefeb2
		{
			get
			{
				return _finishFxPrefeb2;
			}
			set
			{
				_finishFxPrefeb2 = value;
			}
		}
	
		public string finishSound2
		{
			get
			{
				return _finishSound2;
			}
			set
			{
				_finishSound2 = value;
			}
		}
	
		public float damagedFrame2
		{
			get
			{
				return _damagedFrame2;
			}
			set
			{
				_damagedFrame2 = value;
			}
		}
	
		public float projectileFrame3
		{
			get
			{
				return _projectileFrame3;
			}
			set
			{
				_projectileFrame3 = value;
			}
		}
	
		public string projectile3
		{
			get
			{
				return _projectile3;
			}
			set
			{
				_projectile3 = value;
			}
		}
	
		public string projectileSound3
		{
			get
			{
				return _projectileSound3;
			}
			set
			{
				_projectileSound3 = value;
			}
		}
	
		public float finishFrame3
		{
			get
			{
				return _finishFrame3;
			}
			set
			{
				_finishFrame3 = value;
			}
		}
	
		public string finishFxPrefeb3
		{
			get
			{
				return _finishFxPrefeb3;
			}
			set
			{
				_finishFxPrefeb3 = value;
			}
		}
	
		public string finishSound3
		{
			get
			{
				return _finishSound3;
			}
			set
			{
				_finishSound3 = value;
			}
		}
	
		public float damagedFrame3
		{
			get
			{
				return _damagedFrame3;
			}
			set
			{
				_damagedFrame3 = value;
			}
		}
	
		public float projectileFrame4
		{
			get
			{
				return _projectileFrame4;
			}
			set
			{
				_projectileFrame4 = value;
			}
		}
	
		public string projectile4
		{
			get
			{
				return _projectile4;
			}
			set
			{
				_projectile4 = value;
			}
		}
	
		public string projectileSound4
		{
			get
			{
				return _projectileSound4;
			}
			set
			{
				_projectileSound4 = value;
			}
		}
	
		public float finishFrame4
		{
			get
			{
				return _finishFrame4;
			}
			set
			{
				_finishFrame4 = value;
			}
		}
	
		public string finishFxPrefeb4
		{
			get
			{
				return _finishFxPrefeb4;
			}
			set
			{
				_finishFxPrefeb4 = value;
			}
		}
	
		public string finishSound4
		{
			get
			{
				return _finishSound4;
			}
			set
			{
				_finishSound4 = value;
			}
		}
	
		public float damagedFrame4
		{
			get
			{
				return _damagedFrame4;
			}
			set
			{
				_damagedFrame4 = value;
			}
		}
	
		public float projectileFrame5
		{
			get
			{
				return _projectileFrame5;
			}
			set
			{
				_projectileFrame5 = value;
			}
		}
	
		public string projectile5
		{
			get
			{
				return _projectile5;
			}
			set
			{
				_projectile5 = value;
			}
		}
	
		public string projectileSound5
		{
			get
			{
				return _projectileSound5;
			}
			set
			{
				_projectileSound5 = value;
			}
		}
	
		public float finishFrame5
		{
			get
			{
				return _finishFrame5;
			}
			set
			{
				_finishFrame5 = value;
			}
		}
	
		public string finishFxPrefeb5
		{
			get
			{
				return _finishFxPrefeb5;
			}
			set
			{
				_finishFxPrefeb5 = value;
			}
		}
	
		public string finishSound5
		{
			get
			{
				return _finishSound5;
			}
			set
			{
				_finishSound5 = value;
			}
		}
	
		public float damagedFrame5
		{
			get
			{
				return _damagedFrame5;
			}
			set
			{
				_damagedFrame5 = value;
			}
		}
	
		public float projectileFrame6
		{
			get
			{
				return _projectileFrame6;
			}
			set
			{
				_projectileFrame6 = value;
			}
		}
	
		public string projectile6
		{
			get
			{
				return _projectile6;
			}
			set
			{
				_projectile6 = value;
			}
		}
	
		public string projectileSound6
		{
			get
			{
				return _projectileSound6;
			}
			set
			{
				_projectileSound6 = value;
			}
		}
	
		public float finishFrame6
		{
			get
			{
				return _finishFrame6;
			}
			set
			{
				_finishFrame6 = value;
			}
		}
	
		public string finishFxPrefeb6
		{
			get
			{
				return _finishFxPrefeb6;
			}
			set
			{
				_finishFxPrefeb6 = value;
			}
		}
	
		public string finishSound6
		{
			get
			{
				return _finishSound6;
			}
			set
			{
				_finishSound6 = value;
			}
		}
	
		public float damagedFrame6
		{
			get
			{
				return _damagedFrame6;
			}
			set
			{
				_damagedFrame6 = value;
			}
		}
	
		public float projectileFrame7
		{
			get
			{
				return _projectileFrame7;
			}
			set
			{
				_projectileFrame7 = value;
			}
		}
	
		public string projectile7
		{
			get
			{
				return _projectile7;
			}
			set
			{
				_projectile7 = value;
			}
		}
	
		public string projectileSound7
		{
			get
			{
				return _projectileSound7;
			}
			set
			{
				_projectileSound7 = value;
			}
		}
	
		public float finishFrame7
		{
			get
			{
				return _finishFrame7;
			}
			set
			{
				_finishFrame7 = value;
			}
		}
	
		public string finishFxPrefeb7
		{
			get
			{
				return _finishFxPrefeb7;
			}
			set
			{
				_finishFxPrefeb7 = value;
			}
		}
	
		public string finishSound7
		{
			get
			{
				return _finishSound7;
			}
			set
			{
				_finishSound7 = value;
			}
		}
	
		public float damagedFrame7
		{
			get
			{
				return _damagedFrame7;
			}
			set
			{
				_damagedFrame7 = value;
			}
		}
	
		public float projectileFrame8
		{
			get
			{
				return _projectileFrame8;
			}
			set
			{
				_projectileFrame8 = value;
			}
		}
	
		public string projectile8
		{
			get
			{
				return _projectile8;
			}
			set
			{
				_projectile8 = value;
			}
		}
	
		public string projectileSound8
		{
			get
			{
				return _projectileSound8;
			}
			set
			{
				_projectileSound8 = value;
			}
		}
	
		public float finishFrame8
		{
			get
			{
				return _finishFrame8;
			}
			set
			{
				_finishFrame8 = value;
			}
		}
	
		public string finishFxPrefeb8
		{
			get
			{
				return _finishFxPrefeb8;
			}
			set
			{
				_finishFxPrefeb8 = value;
			}
		}
	
		public string finishSound8
		{
			get
			{
				return _finishSound8;
			}
			set
			{
				_finishSound8 = value;
			}
		}
	
		public float damagedFrame8
		{
			get
			{
				return _damagedFrame8;
			}
			set
			{
				_damagedFrame8 = value;
			}
		}
	
		public float projectileFrame9
		{
			get
			{
				return _projectileFrame9;
			}
			set
			{
				_projectileFrame9 = value;
			}
		}
	
		public string projectile9
		{
			get
			{
				return _projectile9;
			}
			set
			{
				_projectile9 = value;
			}
		}
	
		public string projectileSound9
		{
			get
			{
				return _projectileSound9;
			}
			set
			{
				_projectileSound9 = value;
			}
		}
	
		public float finishFrame9
		{
			get
			{
				return _finishFrame9;
			}
			set
			{
				_finishFrame9 = value;
			}
		}
	
		public string finishFxPrefeb9
		{
			get
			{
				return _finishFxPrefeb9;
			}
			set
			{
				_finishFxPrefeb9 = value;
			}
		}
	
		public string finishSound9
		{
			get
			{
				return _finishSound9;
			}
			set
			{
				_finishSound9 = value;
			}
		}
	
		public float damagedFrame9
		{
			get
			{
				return _damagedFrame9;
			}
			set
			{
				_damagedFrame9 = value;
			}
		}
	
		/// <summary>
		/// Group 10 starts at 6 + 7·10 = 76. That is the position ReadData reads into this property
		/// and the index GetValueAtIndex answers with it.
		/// </summary>
		public float projectileFrame10
		{
			get
			{
				return _projectileFrame10;
			}
			set
			{
				_projectileFrame10 = value;
			}
		}
	
		public string projectile10
		{
			get
			{
				return _projectile10;
			}
			set
			{
				_projectile10 = value;
			}
		}
	
		public string projectileSound10
		{
			get
			{
				return _projectileSound10;
			}
			set
			{
				_projectileSound10 = value;
			}
		}
	
		public float finishFrame10
		{
			get
			{
				return _finishFrame10;
			}
			set
			{
				_finishFrame10 = value;
			}
		}
	
		public string finishFxPrefeb10
		{
			get
			{
				return _finishFxPrefeb10;
			}
			set
			{
				_finishFxPrefeb10 = value;
			}
		}
	
		public string finishSound10
		{
			get
			{
				return _finishSound10;
			}
			set
			{
				_finishSound10 = value;
			}
		}
	
		public float damagedFrame10
		{
			get
			{
				return _damagedFrame10;
			}
			set
			{
				_damagedFrame10 = value;
			}
		}
	
		public float projectileFrame11
		{
			get
			{
				return _projectileFrame11;
			}
			set
			{
				_projectileFrame11 = value;
			}
		}
	
		public string projectile11
		{
			get
			{
				return _projectile11;
			}
			set
			{
				_projectile11 = value;
			}
		}
	
		public string projectileSound11
		{
			get
			{
				return _projectileSound11;
			}
			set
			{
				_projectileSound11 = value;
			}
		}
	
		public float finishFrame11
		{
			get
			{
				return _finishFrame11;
			}
			set
			{
				_finishFrame11 = value;
			}
		}
	
		public string finishFxPrefeb11
		{
			get
			{
				return _finishFxPrefeb11;
			}
			set
			{
				_finishFxPrefeb11 = value;
			}
		}
	
		public string finishSound11
		{
			get
			{
				return _finishSound11;
			}
			set
			{
				_finishSound11 = value;
			}
		}
	
		public float damagedFrame11
		{
			get
			{
				return _damagedFrame11;
			}
			set
			{
				_damagedFrame11 = value;
			}
		}
	
		public float projectileFrame12
		{
			get
			{
				return _projectileFrame12;
			}
			set
			{
				_projectileFrame12 = value;
			}
		}
	
		public string projectile12
		{
			get
			{
				return _projectile12;
			}
			set
			{
				_projectile12 = value;
			}
		}
	
		public string projectileSound12
		{
			get
			{
				return _projectileSound12;
			}
			set
			{
				_projectileSound12 = value;
			}
		}
	
		public float finishFrame12
		{
			get
			{
				return _finishFrame12;
			}
			set
			{
				_finishFrame12 = value;
			}
		}
	
		public string finishFxPrefeb12
		{
			get
			{
				return _finishFxPrefeb12;
			}
			set
			{
				_finishFxPrefeb12 = value;
			}
		}
	
		public string finishSound12
		{
			get
			{
				return _finishSound12;
			}
			set
			{
				_finishSound12 = value;
			}
		}
	
		public float damagedFrame12
		{
			get
			{
				return _damagedFrame12;
			}
			set
			{
				_damagedFrame12 = value;
			}
		}
	
		public float projectileFrame13
		{
			get
			{
				return _projectileFrame13;
			}
			set
			{
				_projectileFrame13 = value;
			}
		}
	
		public string projectile13
		{
			get
			{
				return _projectile13;
			}
			set
			{
				_projectile13 = value;
			}
		}
	
		public string projectileSound13
		{
			get
			{
				return _projectileSound13;
			}
			set
			{
				_projectileSound13 = value;
			}
		}
	
		public float finishFrame13
		{
			get
			{
				return _finishFrame13;
			}
			set
			{
				_finishFrame13 = value;
			}
		}
	
		public string finishFxPrefeb13
		{
			get
			{
				return _finishFxPrefeb13;
			}
			set
			{
				_finishFxPrefeb13 = value;
			}
		}
	
		public string finishSound13
		{
			get
			{
				return _finishSound13;
			}
			set
			{
				_finishSound13 = value;
			}
		}
	
		public float damagedFrame13
		{
			get
			{
				return _damagedFrame13;
			}
			set
			{
				_damagedFrame13 = value;
			}
		}
	
		public float projectileFrame14
		{
			get
			{
				return _projectileFrame14;
			}
			set
			{
				_projectileFrame14 = value;
			}
		}
	
		public string projectile14
		{
			get
			{
				return _projectile14;
			}
			set
			{
				_projectile14 = value;
			}
		}
	
		public string projectileSound14
		{
			get
			{
				return _projectileSound14;
			}
			set
			{
				_projectileSound14 = value;
			}
		}
	
		public float finishFrame14
		{
			get
			{
				return _finishFrame14;
			}
			set
			{
				_finishFrame14 = value;
			}
		}
	
		public string finishFxPrefeb14
		{
			get
			{
				return _finishFxPrefeb14;
			}
			set
			{
				_finishFxPrefeb14 = value;
			}
		}
	
		public string finishSound14
		{
			get
			{
				return _finishSound14;
			}
			set
			{
				_finishSound14 = value;
			}
		}
	
		public float damagedFrame14
		{
			get
			{
				return _damagedFrame14;
			}
			set
			{
				_damagedFrame14 = value;
			}
		}
	
		public float projectileFrame15
		{
			get
			{
				return _projectileFrame15;
			}
			set
			{
				_projectileFrame15 = value;
			}
		}
	
		public string projectile15
		{
			get
			{
				return _projectile15;
			}
			set
			{
				_projectile15 = value;
			}
		}
	
		public string projectileSound15
		{
			get
			{
				return _projectileSound15;
			}
			set
			{
				_projectileSound15 = value;
			}
		}
	
		public float finishFrame15
		{
			get
			{
				return _finishFrame15;
			}
			set
			{
				_finishFrame15 = value;
			}
		}
	
		public string finishFxPrefeb15
		{
			get
			{
				return _finishFxPrefeb15;
			}
			set
			{
				_finishFxPrefeb15 = value;
			}
		}
	
		public string finishSound15
		{
			get
			{
				return _finishSound15;
			}
			set
			{
				_finishSound15 = value;
			}
		}
	
		public float damagedFrame15
		{
			get
			{
				return _damagedFrame15;
			}
			set
			{
				_damagedFrame15 = value;
			}
		}
	
		public float projectileFrame16
		{
			get
			{
				return _projectileFrame16;
			}
			set
			{
				_projectileFrame16 = value;
			}
		}
	
		public string projectile16
		{
			get
			{
				return _projectile16;
			}
			set
			{
				_projectile16 = value;
			}
		}
	
		public string projectileSound16
		{
			get
			{
				return _projectileSound16;
			}
			set
			{
				_projectileSound16 = value;
			}
		}
	
		public float finishFrame16
		{
			get
			{
				return _finishFrame16;
			}
			set
			{
				_finishFrame16 = value;
			}
		}
	
		public string finishFxPrefeb16
		{
			get
			{
				return _finishFxPrefeb16;
			}
			set
			{
				_finishFxPrefeb16 = value;
			}
		}
	
		public string finishSound16
		{
			get
			{
				return _finishSound16;
			}
			set
			{
				_finishSound16 = value;
			}
		}
	
		public float damagedFrame16
		{
			get
			{
				return _damagedFrame16;
			}
			set
			{
				_damagedFrame16 = value;
			}
		}
	
		public float projectileFrame17
		{
			get
			{
				return _projectileFrame17;
			}
			set
			{
				_projectileFrame17 = value;
			}
		}
	
		public string projectile17
		{
			get
			{
				return _projectile17;
			}
			set
			{
				_projectile17 = value;
			}
		}
	
		public string projectileSound17
		{
			get
			{
				return _projectileSound17;
			}
			set
			{
				_projectileSound17 = value;
			}
		}
	
		public float finishFrame17
		{
			get
			{
				return _finishFrame17;
			}
			set
			{
				_finishFrame17 = value;
			}
		}
	
		public string finishFxPrefeb17
		{
			get
			{
				return _finishFxPrefeb17;
			}
			set
			{
				_finishFxPrefeb17 = value;
			}
		}
	
		public string finishSound17
		{
			get
			{
				return _finishSound17;
			}
			set
			{
				_finishSound17 = value;
			}
		}
	
		public float damagedFrame17
		{
			get
			{
				return _damagedFrame17;
			}
			set
			{
				_damagedFrame17 = value;
			}
		}
	
		public float projectileFrame18
		{
			get
			{
				return _projectileFrame18;
			}
			set
			{
				_projectileFrame18 = value;
			}
		}
	
		public string projectile18
		{
			get
			{
				return _projectile18;
			}
			set
			{
				_projectile18 = value;
			}
		}
	
		public string projectileSound18
		{
			get
			{
				return _projectileSound18;
			}
			set
			{
				_projectileSound18 = value;
			}
		}
	
		public float finishFrame18
		{
			get
			{
				return _finishFrame18;
			}
			set
			{
				_finishFrame18 = value;
			}
		}
	
		public string finishFxPrefeb18
		{
			get
			{
				return _finishFxPrefeb18;
			}
			set
			{
				_finishFxPrefeb18 = value;
			}
		}
	
		public string finishSound18
		{
			get
			{
				return _finishSound18;
			}
			set
			{
				_finishSound18 = value;
			}
		}
	
		public float damagedFrame18
		{
			get
			{
				return _damagedFrame18;
			}
			set
			{
				_damagedFrame18 = value;
			}
		}
	
		/// <summary>
		/// Last group, positions 139 to 145. An added group 20 would take positions 146 to 152 and
		/// would need entries in the constants, fields, properties and all three methods.
		/// </summary>
		public float projectileFrame19
		{
			get
			{
				return _projectileFrame19;
			}
			set
			{
				_projectileFrame19 = value;
			}
		}
	
		public string projectile19
		{
			get
			{
				return _projectile19;
			}
			set
			{
				_projectile19 = value;
			}
		}
	
		public string projectileSound19
		{
			get
			{
				return _projectileSound19;
			}
			set
			{
				_projectileSound19 = value;
			}
		}
	
		public float finishFrame19
		{
			get
			{
				return _finishFrame19;
			}
			set
			{
				_finishFrame19 = value;
			}
		}
	
		public string finishFxPrefeb19
		{
			get
			{
				return _finishFxPrefeb19;
			}
			set
			{
				_finishFxPrefeb19 = value;
			}
		}
	
		public string finishSound19
		{
			get
			{
				return _finishSound19;
			}
			set
			{
				_finishSound19 = value;
			}
		}
	
		public float damagedFrame19
		{
			get
			{
				return _damagedFrame19;
			}
			set
			{
				_damagedFrame19 = value;
			}
		}
	
	/// <summary>
	/// Overwrites this object's values with the record the CsvReader is currently on. The caller
	/// must already have advanced the reader, for example with Read, and handled any header row
	/// itself. Fields are taken strictly by position 0 to 145, and header names play no part.
	/// </summary>
	public void ReadData (CsvReader reader)
	{
		// For a null reader, or a record for which IsRecordEmpty returns true, the method returns
		// before assigning anything. The object then keeps every value it had, whether defaults
		// from construction or those of an earlier row. The null test comes first, so
		// IsRecordEmpty is never called on a null reference.
		if (null == reader || reader.IsRecordEmpty()) {
			return;
		}
        // The two int columns pass the untyped text from GetField(index) to DataFunc.ConvertHexU32
        // and store its result; every other column uses CsvHelper's typed GetField<T>. Assignments
        // run strictly in column order. If one throws, the columns before it already hold the new
        // row and the rest still hold the old one.
        objectId = DataFunc.ConvertHexU32(reader.GetField(0));
        // No check follows a string read, so this value is stored exactly as the reader returns it
        // for position 1.
        objectPrefeb = reader.GetField<string>(1);
        skillId = DataFunc.ConvertHexU32(reader.GetField(2));
        // If the cell at position 3 does not convert to bool, the call throws here, after
        // objectId, objectPrefeb and skillId have already been replaced.
        hit01 = reader.GetField<bool>(3);
        castFxPrefeb = reader.GetField<string>(4);
        castSound = reader.GetField<string>(5);
        // Group 0, positions 6 to 12. Each following group repeats these seven reads with every
        // position shifted by 7, in the slot order of the constants.
        projectileFrame0 = reader.GetField<float>(6);
        projectile0 = reader.GetField<string>(7);
        projectileSound0 = reader.GetField<string>(8);
        finishFrame0 = reader.GetField<float>(9);
        finishFxPrefeb0 = reader.GetField<string>(10);
        finishSound0 = reader.GetField<string>(11);
        damagedFrame0 = reader.GetField<float>(12);
        // Group 1 spans 6 + 7·1 = 13 to 13 + 6 = 19. Counting in sevens from a group start
        // confirms any literal position in this list.
        projectileFrame1 = reader.GetField<float>(13);
        projectile1 = reader.GetField<string>(14);
        projectileSound1 = reader.GetField<string>(15);
        finishFrame1 = reader.GetField<float>(16);
        finishFxPrefeb1 = reader.GetField<string>(17);
        finishSound1 = reader.GetField<string>(18);
        damagedFrame1 = reader.GetField<float>(19);
        projectileFrame2 = reader.GetField<float>(20);
        projectile2 = reader.GetField<string>(21);
        projectileSound2 = reader.GetField<string>(22);
        finishFrame2 = reader.GetField<float>(23);
        finishFxPrefeb2 = reader.GetField<string>(24);
        finishSound2 = reader.GetField<string>(25);
        damagedFrame2 = reader.GetField<float>(26);
        projectileFrame3 = reader.GetField<float>(27);
        projectile3 = reader.GetField<string>(28);
        projectileSound3 = reader.GetField<string>(29);
        finishFrame3 = reader.GetField<float>(30);
        finishFxPrefeb3 = reader.GetField<string>(31);
        finishSound3 = reader.GetField<string>(32);
        damagedFrame3 = reader.GetField<float>(33);
        projectileFrame4 = reader.GetField<float>(34);
        projectile4 = reader.GetField<string>(35);
        projectileSound4 = reader.GetField<string>(36);
        finishFrame4 = reader.GetField<float>(37);
        finishFxPrefeb4 = reader.GetField<string>(38);
        finishSound4 = reader.GetField<string>(39);
        damagedFrame4 = reader.GetField<float>(40);
        projectileFrame5 = reader.GetField<float>(41);
        projectile5 = reader.GetField<string>(42);
        projectileSound5 = reader.GetField<string>(43);
        finishFrame5 = reader.GetField<float>(44);
        finishFxPrefeb5 = reader.GetField<string>(45);
        finishSound5 = reader.GetField<string>(46);
        damagedFrame5 = reader.GetField<float>(47);
        projectileFrame6 = reader.GetField<float>(48);
        projectile6 = reader.GetField<string>(49);
        projectileSound6 = reader.GetField<string>(50);
        finishFrame6 = reader.GetField<float>(51);
        finishFxPrefeb6 = reader.GetField<string>(52);
        finishSound6 = reader.GetField<string>(53);
        damagedFrame6 = reader.GetField<float>(54);
        projectileFrame7 = reader.GetField<float>(55);
        projectile7 = reader.GetField<string>(56);
        projectileSound7 = reader.GetField<string>(57);
        finishFrame7 = reader.GetField<float>(58);
        finishFxPrefeb7 = reader.GetField<string>(59);
        finishSound7 = reader.GetField<string>(60);
        damagedFrame7 = reader.GetField<float>(61);
        projectileFrame8 = reader.GetField<float>(62);
        projectile8 = reader.GetField<string>(63);
        projectileSound8 = reader.GetField<string>(64);
        finishFrame8 = reader.GetField<float>(65);
        finishFxPrefeb8 = reader.GetField<string>(66);
        finishSound8 = reader.GetField<string>(67);
        damagedFrame8 = reader.GetField<float>(68);
        projectileFrame9 = reader.GetField<float>(69);
        projectile9 = reader.GetField<string>(70);
        projectileSound9 = reader.GetField<string>(71);
        finishFrame9 = reader.GetField<float>(72);
        finishFxPrefeb9 = reader.GetField<string>(73);
        finishSound9 = reader.GetField<string>(74);
        damagedFrame9 = reader.GetField<float>(75);
        // Group 10 spans 76 to 82. The literal here must match iProjectileFrame10; nothing in the
        // code ties the two together.
        projectileFrame10 = reader.GetField<float>(76);
        projectile10 = reader.GetField<string>(77);
        projectileSound10 = reader.GetField<string>(78);
        finishFrame10 = reader.GetField<float>(79);
        finishFxPrefeb10 = reader.GetField<string>(80);
        finishSound10 = reader.GetField<string>(81);
        damagedFrame10 = reader.GetField<float>(82);
        projectileFrame11 = reader.GetField<float>(83);
        projectile11 = reader.GetField<string>(84);
        projectileSound11 = reader.GetField<string>(85);
        finishFrame11 = reader.GetField<float>(86);
        finishFxPrefeb11 = reader.GetField<string>(87);
        finishSound11 = reader.GetField<string>(88);
        damagedFrame11 = reader.GetField<float>(89);
        projectileFrame12 = reader.GetField<float>(90);
        projectile12 = reader.GetField<string>(91);
        projectileSound12 = reader.GetField<string>(92);
        finishFrame12 = reader.GetField<float>(93);
        finishFxPrefeb12 = reader.GetField<string>(94);
        finishSound12 = reader.GetField<string>(95);
        damagedFrame12 = reader.GetField<float>(96);
        projectileFrame13 = reader.GetField<float>(97);
        projectile13 = reader.GetField<string>(98);
        projectileSound13 = reader.GetField<string>(99);
        finishFrame13 = reader.GetField<float>(100);
        finishFxPrefeb13 = reader.GetField<string>(101);
        finishSound13 = reader.GetField<string>(102);
        damagedFrame13 = reader.GetField<float>(103);
        projectileFrame14 = reader.GetField<float>(104);
        projectile14 = reader.GetField<string>(105);
        projectileSound14 = reader.GetField<string>(106);
        finishFrame14 = reader.GetField<float>(107);
        finishFxPrefeb14 = reader.GetField<string>(108);
        finishSound14 = reader.GetField<string>(109);
        damagedFrame14 = reader.GetField<float>(110);
        projectileFrame15 = reader.GetField<float>(111);
        projectile15 = reader.GetField<string>(112);
        projectileSound15 = reader.GetField<string>(113);
        finishFrame15 = reader.GetField<float>(114);
        finishFxPrefeb15 = reader.GetField<string>(115);
        finishSound15 = reader.GetField<string>(116);
        damagedFrame15 = reader.GetField<float>(117);
        projectileFrame16 = reader.GetField<float>(118);
        projectile16 = reader.GetField<string>(119);
        projectileSound16 = reader.GetField<string>(120);
        finishFrame16 = reader.GetField<float>(121);
        finishFxPrefeb16 = reader.GetField<string>(122);
        finishSound16 = reader.GetField<string>(123);
        damagedFrame16 = reader.GetField<float>(124);
        projectileFrame17 = reader.GetField<float>(125);
        projectile17 = reader.GetField<string>(126);
        projectileSound17 = reader.GetField<string>(127);
        finishFrame17 = reader.GetField<float>(128);
        finishFxPrefeb17 = reader.GetField<string>(129);
        finishSound17 = reader.GetField<string>(130);
        damagedFrame17 = reader.GetField<float>(131);
        projectileFrame18 = reader.GetField<float>(132);
        projectile18 = reader.GetField<string>(133);
        projectileSound18 = reader.GetField<string>(134);
        finishFrame18 = reader.GetField<float>(135);
        finishFxPrefeb18 = reader.GetField<string>(136);
        finishSound18 = reader.GetField<string>(137);
        damagedFrame18 = reader.GetField<float>(138);
        // Group 19, positions 139 to 145, is the last read. Under CsvHelper's default settings, a
        // record with fewer than 146 fields throws at the first absent position, after all earlier
        // columns have been assigned. Fields beyond 145 are never read.
        projectileFrame19 = reader.GetField<float>(139);
        projectile19 = reader.GetField<string>(140);
        projectileSound19 = reader.GetField<string>(141);
        finishFrame19 = reader.GetField<float>(142);
        finishFxPrefeb19 = reader.GetField<string>(143);
        finishSound19 = reader.GetField<string>(144);
        // A normal return means all 146 conversions succeeded. No check across columns is made,
        // such as comparing frame values within a group.
        damagedFrame19 = reader.GetField<float>(145);
    }

    /// <summary>
    /// Returns the value at a column position, using the numbering of the constants and ReadData,
    /// boxed as object. The type is int for 0 and 2, bool for 3, float for every Frame slot, and
    /// the string reference for the rest. For an index of 6 or more, subtract 6 and divide by 7:
    /// index 30 gives 24 = 3·7 + 3, so group 3, slot 3, which is finishFrame3, as case 30 shows.
    /// </summary>
    public object GetValueAtIndex(int index) {
        // Each case reads through a property, so the result is whatever the last ReadData, CopyTo
        // or setter call stored for that column.
        switch (index) {
        // Each call boxes value-type columns anew, so two calls for index 0 return distinct
        // objects. Comparing them with == on object compares references and is false; use Equals
        // to compare values.
        case 0: return objectId;
        case 1: return objectPrefeb;
        case 2: return skillId;
        case 3: return hit01;
        case 4: return castFxPrefeb;
        case 5: return castSound;
        // Index 6 begins the grouped part. Every index 6 + 7k is a group's projectileFrame, and
        // slots 3 and 6 of each group, finishFrame and damagedFrame, are floats as well.
        case 6: return projectileFrame0;
        case 7: return projectile0;
        case 8: return projectileSound0;
        case 9: return finishFrame0;
        case 10: return finishFxPrefeb0;
        case 11: return finishSound0;
        case 12: return damagedFrame0;
        case 13: return projectileFrame1;
        case 14: return projectile1;
        case 15: return projectileSound1;
        case 16: return finishFrame1;
        case 17: return finishFxPrefeb1;
        case 18: return finishSound1;
        case 19: return damagedFrame1;
        case 20: return projectileFrame2;
        case 21: return projectile2;
        case 22: return projectileSound2;
        case 23: return finishFrame2;
        case 24: return finishFxPrefeb2;
        case 25: return finishSound2;
        case 26: return damagedFrame2;
        case 27: return projectileFrame3;
        case 28: return projectile3;
        case 29: return projectileSound3;
        case 30: return finishFrame3;
        case 31: return finishFxPrefeb3;
        case 32: return finishSound3;
        case 33: return damagedFrame3;
        case 34: return projectileFrame4;
        case 35: return projectile4;
        case 36: return projectileSound4;
        case 37: return finishFrame4;
        case 38: return finishFxPrefeb4;
        case 39: return finishSound4;
        case 40: return damagedFrame4;
        case 41: return projectileFrame5;
        case 42: return projectile5;
        case 43: return projectileSound5;
        case 44: return finishFrame5;
        case 45: return finishFxPrefeb5;
        case 46: return finishSound5;
        case 47: return damagedFrame5;
        case 48: return projectileFrame6;
        case 49: return projectile6;
        case 50: return projectileSound6;
        case 51: return finishFrame6;
        case 52: return finishFxPrefeb6;
        case 53: return finishSound6;
        case 54: return damagedFrame6;
        case 55: return projectileFrame7;
        case 56: return projectile7;
        case 57: return projectileSound7;
        case 58: return finishFrame7;
        case 59: return finishFxPrefeb7;
        case 60: return finishSound7;
        case 61: return damagedFrame7;
        case 62: return projectileFrame8;
        case 63: return projectile8;
        case 64: return projectileSound8;
        case 65: return finishFrame8;
        case 66: return finishFxPrefeb8;
        case 67: return finishSound8;
        case 68: return damagedFrame8;
        case 69: return projectileFrame9;
        case 70: return projectile9;
        case 71: return projectileSound9;
        case 72: return finishFrame9;
        case 73: return finishFxPrefeb9;
        case 74: return finishSound9;
        case 75: return damagedFrame9;
        case 76: return projectileFrame10;
        case 77: return projectile10;
        case 78: return projectileSound10;
        case 79: return finishFrame10;
        case 80: return finishFxPrefeb10;
        case 81: return finishSound10;
        case 82: return damagedFrame10;
        case 83: return projectileFrame11;
        case 84: return projectile11;
        case 85: return projectileSound11;
        case 86: return finishFrame11;
        case 87: return finishFxPrefeb11;
        case 88: return finishSound11;
        case 89: return damagedFrame11;
        case 90: return projectileFrame12;
        case 91: return projectile12;
        case 92: return projectileSound12;
        case 93: return finishFrame12;
        case 94: return finishFxPrefeb12;
        case 95: return finishSound12;
        case 96: return damagedFrame12;
        case 97: return projectileFrame13;
        case 98: return projectile13;
        case 99: return projectileSound13;
        case 100: return finishFrame13;
        case 101: return finishFxPrefeb13;
        case 102: return finishSound13;
        case 103: return damagedFrame13;
        case 104: return projectileFrame14;
        case 105: return projectile14;
        case 106: return projectileSound14;
        case 107: return finishFrame14;
        case 108: return finishFxPrefeb14;
        case 109: return finishSound14;
        case 110: return damagedFrame14;
        case 111: return projectileFrame15;
        case 112: return projectile15;
        case 113: return projectileSound15;
        case 114: return finishFrame15;
        case 115: return finishFxPrefeb15;
        case 116: return finishSound15;
        case 117: return damagedFrame15;
        case 118: return projectileFrame16;
        case 119: return projectile16;
        case 120: return projectileSound16;
        case 121: return finishFrame16;
        case 122: return finishFxPrefeb16;
        case 123: return finishSound16;
        case 124: return damagedFrame16;
        case 125: return projectileFrame17;
        case 126: return projectile17;
        case 127: return projectileSound17;
        case 128: return finishFrame17;
        case 129: return finishFxPrefeb17;
        case 130: return finishSound17;
        case 131: return damagedFrame17;
        case 132: return projectileFrame18;
        case 133: return projectile18;
        case 134: return projectileSound18;
        case 135: return finishFrame18;
        case 136: return finishFxPrefeb18;
        case 137: return finishSound18;
        case 138: return damagedFrame18;
        // Indexes 139 to 145 cover group 19; 145 is the highest index that yields a column value.
        case 139: return projectileFrame19;
        case 140: return projectile19;
        case 141: return projectileSound19;
        case 142: return finishFrame19;
        case 143: return finishFxPrefeb19;
        case 144: return finishSound19;
        case 145: return damagedFrame19;
        // Any index outside 0 to 145, negatives included, reaches default and yields null. A
        // string column whose value is null gives the same result, so a null return alone does not
        // tell a caller whether the index was invalid.
        default: return null;
        }
    }

    /// <summary>
    /// Writes all 146 values of this object into other through its setters, overwriting whatever
    /// other held. Ints, the bool and floats are copied by value, and strings are shared
    /// references. Because .NET strings are immutable, a later assignment on either object never
    /// changes the other. Passing this object itself as other leaves it unchanged.
    /// </summary>
    public void CopyTo(ObjectSkillFX other) {
		// The first assignment dereferences other, so a null argument throws
		// NullReferenceException before anything is copied.
		other.objectId = objectId;
		other.objectPrefeb = objectPrefeb;
		other.skillId = skillId;
		other.hit01 = hit01;
		other.castFxPrefeb = castFxPrefeb;
		other.castSound = castSound;
		// Group 0 onward, in the same slot order as ReadData. A column added to the class must
		// also be copied here, or other keeps its old value for that column after the call.
		other.projectileFrame0 = projectileFrame0;
		other.projectile0 = projectile0;
		other.projectileSound0 = projectileSound0;
		other.finishFrame0 = finishFrame0;
		other.finishFxPrefeb0 = finishFxPrefeb0;
		other.finishSound0 = finishSound0;
		other.damagedFrame0 = damagedFrame0;
		other.projectileFrame1 = projectileFrame1;
		other.projectile1 = projectile1;
		other.projectileSound1 = projectileSound1;
		other.finishFrame1 = finishFrame1;
		other.finishFxPrefeb1 = finishFxPrefeb1;
		other.finishSound1 = finishSound1;
		other.damagedFrame1 = damagedFrame1;
		other.projectileFrame2 = projectileFrame2;
		other.projectile2 = projectile2;
		other.projectileSound2 = projectileSound2;
		other.finishFrame2 = finishFrame2;
		other.finishFxPrefeb2 = finishFxPrefeb2;
		other.finishSound2 = finishSound2;
		other.damagedFrame2 = damagedFrame2;
		other.projectileFrame3 = projectileFrame3;
		other.projectile3 = projectile3;
		other.projectileSound3 = projectileSound3;
		other.finishFrame3 = finishFrame3;
		other.finishFxPrefeb3 = finishFxPrefeb3;
		other.finishSound3 = finishSound3;
		other.damagedFrame3 = damagedFrame3;
		other.projectileFrame4 = projectileFrame4;
		other.projectile4 = projectile4;
		other.projectileSound4 = projectileSound4;
		other.finishFrame4 = finishFrame4;
		other.finishFxPrefeb4 = finishFxPrefeb4;
		other.finishSound4 = finishSound4;
		other.damagedFrame4 = damagedFrame4;
		other.projectileFrame5 = projectileFrame5;
		other.projectile5 = projectile5;
		other.projectileSound5 = projectileSound5;
		other.finishFrame5 = finishFrame5;
		other.finishFxPrefeb5 = finishFxPrefeb5;
		other.finishSound5 = finishSound5;
		other.damagedFrame5 = damagedFrame5;
		other.projectileFrame6 = projectileFrame6;
		other.projectile6 = projectile6;
		other.projectileSound6 = projectileSound6;
		other.finishFrame6 = finishFrame6;
		other.finishFxPrefeb6 = finishFxPrefeb6;
		other.finishSound6 = finishSound6;
		other.damagedFrame6 = damagedFrame6;
		other.projectileFrame7 = projectileFrame7;
		other.projectile7 = projectile7;
		other.projectileSound7 = projectileSound7;
		other.finishFrame7 = finishFrame7;
		other.finishFxPrefeb7 = finishFxPrefeb7;
		other.finishSound7 = finishSound7;
		other.damagedFrame7 = damagedFrame7;
		other.projectileFrame8 = projectileFrame8;
		other.projectile8 = projectile8;
		other.projectileSound8 = projectileSound8;
		other.finishFrame8 = finishFrame8;
		other.finishFxPrefeb8 = finishFxPrefeb8;
		other.finishSound8 = finishSound8;
		other.damagedFrame8 = damagedFrame8;
		other.projectileFrame9 = projectileFrame9;
		other.projectile9 = projectile9;
		other.projectileSound9 = projectileSound9;
		other.finishFrame9 = finishFrame9;
		other.finishFxPrefeb9 = finishFxPrefeb9;
		other.finishSound9 = finishSound9;
		other.damagedFrame9 = damagedFrame9;
		// Group 10, the eleventh of the twenty groups, copied slot by slot like every other group.
		other.projectileFrame10 = projectileFrame10;
		other.projectile10 = projectile10;
		other.projectileSound10 = projectileSound10;
		other.finishFrame10 = finishFrame10;
		other.finishFxPrefeb10 = finishFxPrefeb10;
		other.finishSound10 = finishSound10;
		other.damagedFrame10 = damagedFrame10;
		other.projectileFrame11 = projectileFrame11;
		other.projectile11 = projectile11;
		other.projectileSound11 = projectileSound11;
		other.finishFrame11 = finishFrame11;
		other.finishFxPrefeb11 = finishFxPrefeb11;
		other.finishSound11 = finishSound11;
		other.damagedFrame11 = damagedFrame11;
		other.projectileFrame12 = projectileFrame12;
		other.projectile12 = projectile12;
		other.projectileSound12 = projectileSound12;
		other.finishFrame12 = finishFrame12;
		other.finishFxPrefeb12 = finishFxPrefeb12;
		other.finishSound12 = finishSound12;
		other.damagedFrame12 = damagedFrame12;
		other.projectileFrame13 = projectileFrame13;
		other.projectile13 = projectile13;
		other.projectileSound13 = projectileSound13;
		other.finishFrame13 = finishFrame13;
		other.finishFxPrefeb13 = finishFxPrefeb13;
		other.finishSound13 = finishSound13;
		other.damagedFrame13 = damagedFrame13;
		other.projectileFrame14 = projectileFrame14;
		other.projectile14 = projectile14;
		other.projectileSound14 = projectileSound14;
		other.finishFrame14 = finishFrame14;
		other.finishFxPrefeb14 = finishFxPrefeb14;
		other.finishSound14 = finishSound14;
		other.damagedFrame14 = damagedFrame14;
		other.projectileFrame15 = projectileFrame15;
		other.projectile15 = projectile15;
		other.projectileSound15 = projectileSound15;
		other.finishFrame15 = finishFrame15;
		other.finishFxPrefeb15 = finishFxPrefeb15;
		other.finishSound15 = finishSound15;
		other.damagedFrame15 = damagedFrame15;
		other.projectileFrame16 = projectileFrame16;
		other.projectile16 = projectile16;
		other.projectileSound16 = projectileSound16;
		other.finishFrame16 = finishFrame16;
		other.finishFxPrefeb16 = finishFxPrefeb16;
		other.finishSound16 = finishSound16;
		other.damagedFrame16 = damagedFrame16;
		other.projectileFrame17 = projectileFrame17;
		other.projectile17 = projectile17;
		other.projectileSound17 = projectileSound17;
		other.finishFrame17 = finishFrame17;
		other.finishFxPrefeb17 = finishFxPrefeb17;
		other.finishSound17 = finishSound17;
		other.damagedFrame17 = damagedFrame17;
		other.projectileFrame18 = projectileFrame18;
		other.projectile18 = projectile18;
		other.projectileSound18 = projectileSound18;
		other.finishFrame18 = finishFrame18;
		other.finishFxPrefeb18 = finishFxPrefeb18;
		other.finishSound18 = finishSound18;
		other.damagedFrame18 = damagedFrame18;
		other.projectileFrame19 = projectileFrame19;
		other.projectile19 = projectile19;
		other.projectileSound19 = projectileSound19;
		other.finishFrame19 = finishFrame19;
		other.finishFxPrefeb19 = finishFxPrefeb19;
		other.finishSound19 = finishSound19;
		// Last of the 146 assignments. The method returns nothing and does not report which values
		// differed before the copy.
		other.damagedFrame19 = damagedFrame19;
    }
}
