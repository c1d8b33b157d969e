/*
 * Holds one row of a skill effects table with 156 columns and moves it between a CsvHelper record,
 * Unity serialization and position-based lookup. ReadData pulls each column by fixed position into
 * a private backing field marked for Unity serialization, and each field is exposed through a
 * pass-through property. The public byte constants give the column position of every property, and
 * GetValueAtIndex maps the same positions back to boxed values, so ReadData, the constants and the
 * switch must stay in step. Columns 0 to 15 describe the creature, the skill and its cast, and
 * columns 16 to 155 repeat a seven-column block twenty times. CopyTo overwrites another instance
 * property by property.
 */
using UnityEngine;
using System;

using CsvHelper;
using CsvHelper.TypeConversion;
using System.Reflection;


/// <summary>
/// Serializable on the class, with SerializeField on each private backing field, lets Unity store
/// these values in assets and show them in the Inspector even though the fields are private. The
/// properties add no logic, so writing through a property and writing the serialized field give the
/// same result.
/// </summary>
[System.Serializable]
public class SkillFxData
{
    /// <summary>
    /// Fills this instance from the record the reader is currently on, so the caller must already
    /// have advanced the reader to a record. Columns are taken by position, not by header name, so
    /// a column inserted or removed in the source table shifts every later value into the wrong
    /// property. Each GetField call converts through CsvHelper's type converters, and a cell that
    /// fails conversion throws partway through. Fields read before that cell are then already
    /// overwritten, while later ones still hold their earlier values.
    /// </summary>
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any assignment. Every field then keeps
        // what it held before, either its construction default or the values of an earlier row, so
        // an instance reused across rows still shows the previous row after a skipped record.
        if (null == reader || reader.IsRecordEmpty())
            return;

        ///>property 初始化
        creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
        // Column 1 is stored as the cell text with no trimming or check here, so a misspelled
        // prefab name is kept exactly as written.
        creaturePrefeb = reader.GetField<string>(1);
        // skillNo is converted as a byte, so a cell outside 0 to 255 or one with a fraction fails
        // conversion rather than wrapping. For example, 200 is stored as 200, while 300 throws and
        // stops the rest of the row from being read.
        skillNo = reader.GetField<byte>(2);
        // Column 3 goes through the same DataFunc.ConvertHexU32 path as column 0, so both
        // identifiers are expected in the same text format.
        skillId = DataFunc.ConvertHexU32(reader.GetField(3));
        // hit01 is converted by CsvHelper's boolean converter. The spellings it accepts come from
        // that converter and its options, and this method configures none of them.
        hit01 = reader.GetField<bool>(4);
        // Columns 5 and 6 are cast-time text values. Nothing here checks that the named asset
        // exists, so a wrong name is stored unchanged.
        castFxPrefeb = reader.GetField<string>(5);
        castSound = reader.GetField<string>(6);
        // Columns 7 to 14 are four voice slots, each a text column followed by its float column,
        // so slot k sits at 7 + 2k and 8 + 2k. Slot 3, for example, uses columns 13 and 14.
        castVoice0 = reader.GetField<string>(7);
        castVoiceFrame0 = reader.GetField<float>(8);
        castVoice1 = reader.GetField<string>(9);
        castVoiceFrame1 = reader.GetField<float>(10);
        castVoice2 = reader.GetField<string>(11);
        castVoiceFrame2 = reader.GetField<float>(12);
        castVoice3 = reader.GetField<string>(13);
        castVoiceFrame3 = reader.GetField<float>(14);
        // Column 15 is a lone float between the voice slots and the repeating blocks. Inserting a
        // column before it would shift all 140 block columns (20 × 7) as well.
        extraAniTime = reader.GetField<float>(15);
        // From column 16 onward the row is twenty blocks of seven columns, always in the order
        // projectile frame, projectile, projectile sound, finish frame, finish prefab, finish
        // sound, damaged frame. Block n therefore starts at 16 + 7n, and block 0 covers columns 16
        // to 22. Every block is read whether or not it is used, so its float cells must convert
        // even when its text cells are empty.
        projectileFrame0 = reader.GetField<float>(16);
        projectile0 = reader.GetField<string>(17);
        projectileSound0 = reader.GetField<string>(18);
        finishFrame0 = reader.GetField<float>(19);
        finishFxPrefeb0 = reader.GetField<string>(20);
        finishSound0 = reader.GetField<string>(21);
        damagedFrame0 = reader.GetField<float>(22);
        // Block 1 starts at 16 + 7 × 1 = 23. Its damaged frame at 29 is 23 + 6, the last offset in
        // every block.
        projectileFrame1 = reader.GetField<float>(23);
        projectile1 = reader.GetField<string>(24);
        projectileSound1 = reader.GetField<string>(25);
        finishFrame1 = reader.GetField<float>(26);
        finishFxPrefeb1 = reader.GetField<string>(27);
        finishSound1 = reader.GetField<string>(28);
        damagedFrame1 = reader.GetField<float>(29);
        // Block 2 starts at 16 + 14 = 30. Its projectile text sits at offset 1 (31) and its finish
        // prefab at offset 4 (34).
        projectileFrame2 = reader.GetField<float>(30);
        projectile2 = reader.GetField<string>(31);
        projectileSound2 = reader.GetField<string>(32);
        finishFrame2 = reader.GetField<float>(33);
        finishFxPrefeb2 = reader.GetField<string>(34);
        finishSound2 = reader.GetField<string>(35);
        damagedFrame2 = reader.GetField<float>(36);
        // Block 3 starts at 37, so its finish frame at offset 3 lands on column 40.
        projectileFrame3 = reader.GetField<float>(37);
        projectile3 = reader.GetField<string>(38);
        projectileSound3 = reader.GetField<string>(39);
        finishFrame3 = reader.GetField<float>(40);
        finishFxPrefeb3 = reader.GetField<string>(41);
        finishSound3 = reader.GetField<string>(42);
        damagedFrame3 = reader.GetField<float>(43);
        // Block 4 starts at 16 + 28 = 44. Its projectile sound is at 44 + 2 = 46.
        projectileFrame4 = reader.GetField<float>(44);
        projectile4 = reader.GetField<string>(45);
        projectileSound4 = reader.GetField<string>(46);
        finishFrame4 = reader.GetField<float>(47);
        finishFxPrefeb4 = reader.GetField<string>(48);
        finishSound4 = reader.GetField<string>(49);
        damagedFrame4 = reader.GetField<float>(50);
        // Block 5 starts at 51. A value in column 55 ends up in finishFxPrefeb5 because 55 − 51 =
        // 4, the finish prefab offset.
        projectileFrame5 = reader.GetField<float>(51);
        projectile5 = reader.GetField<string>(52);
        projectileSound5 = reader.GetField<string>(53);
        finishFrame5 = reader.GetField<float>(54);
        finishFxPrefeb5 = reader.GetField<string>(55);
        finishSound5 = reader.GetField<string>(56);
        damagedFrame5 = reader.GetField<float>(57);
        // Block 6 starts at 58, and its damaged frame is at 58 + 6 = 64.
        projectileFrame6 = reader.GetField<float>(58);
        projectile6 = reader.GetField<string>(59);
        projectileSound6 = reader.GetField<string>(60);
        finishFrame6 = reader.GetField<float>(61);
        finishFxPrefeb6 = reader.GetField<string>(62);
        finishSound6 = reader.GetField<string>(63);
        damagedFrame6 = reader.GetField<float>(64);
        // Block 7 starts at 16 + 49 = 65. Which block a column belongs to is (column − 16) / 7,
        // here (65 − 16) / 7 = 7.
        projectileFrame7 = reader.GetField<float>(65);
        projectile7 = reader.GetField<string>(66);
        projectileSound7 = reader.GetField<string>(67);
        finishFrame7 = reader.GetField<float>(68);
        finishFxPrefeb7 = reader.GetField<string>(69);
        finishSound7 = reader.GetField<string>(70);
        damagedFrame7 = reader.GetField<float>(71);
        // Block 8 starts at 72. Column 75 is offset 3 in it, so it fills finishFrame8.
        projectileFrame8 = reader.GetField<float>(72);
        projectile8 = reader.GetField<string>(73);
        projectileSound8 = reader.GetField<string>(74);
        finishFrame8 = reader.GetField<float>(75);
        finishFxPrefeb8 = reader.GetField<string>(76);
        finishSound8 = reader.GetField<string>(77);
        damagedFrame8 = reader.GetField<float>(78);
        // Block 9 starts at 79. With 85 being 79 + 6, this block ends exactly at 85.
        projectileFrame9 = reader.GetField<float>(79);
        projectile9 = reader.GetField<string>(80);
        projectileSound9 = reader.GetField<string>(81);
        finishFrame9 = reader.GetField<float>(82);
        finishFxPrefeb9 = reader.GetField<string>(83);
        finishSound9 = reader.GetField<string>(84);
        damagedFrame9 = reader.GetField<float>(85);
        // Block 10 starts at 16 + 70 = 86. Its projectile text at 87 is offset 1.
        projectileFrame10 = reader.GetField<float>(86);
        projectile10 = reader.GetField<string>(87);
        projectileSound10 = reader.GetField<string>(88);
        finishFrame10 = reader.GetField<float>(89);
        finishFxPrefeb10 = reader.GetField<string>(90);
        finishSound10 = reader.GetField<string>(91);
        damagedFrame10 = reader.GetField<float>(92);
        // Block 11 starts at 93, and column 99 is its damaged frame.
        projectileFrame11 = reader.GetField<float>(93);
        projectile11 = reader.GetField<string>(94);
        projectileSound11 = reader.GetField<string>(95);
        finishFrame11 = reader.GetField<float>(96);
        finishFxPrefeb11 = reader.GetField<string>(97);
        finishSound11 = reader.GetField<string>(98);
        damagedFrame11 = reader.GetField<float>(99);
        // Block 12 starts at column 100, the first block whose columns all have three-digit
        // positions.
        projectileFrame12 = reader.GetField<float>(100);
        projectile12 = reader.GetField<string>(101);
        projectileSound12 = reader.GetField<string>(102);
        finishFrame12 = reader.GetField<float>(103);
        finishFxPrefeb12 = reader.GetField<string>(104);
        finishSound12 = reader.GetField<string>(105);
        damagedFrame12 = reader.GetField<float>(106);
        // Block 13 starts at 16 + 91 = 107. Its finish sound is at 107 + 5 = 112.
        projectileFrame13 = reader.GetField<float>(107);
        projectile13 = reader.GetField<string>(108);
        projectileSound13 = reader.GetField<string>(109);
        finishFrame13 = reader.GetField<float>(110);
        finishFxPrefeb13 = reader.GetField<string>(111);
        finishSound13 = reader.GetField<string>(112);
        damagedFrame13 = reader.GetField<float>(113);
        // Block 14 starts at 114. Column 118 is offset 4, so it fills finishFxPrefeb14.
        projectileFrame14 = reader.GetField<float>(114);
        projectile14 = reader.GetField<string>(115);
        projectileSound14 = reader.GetField<string>(116);
        finishFrame14 = reader.GetField<float>(117);
        finishFxPrefeb14 = reader.GetField<string>(118);
        finishSound14 = reader.GetField<string>(119);
        damagedFrame14 = reader.GetField<float>(120);
        // Block 15 starts at 121 and ends at 127. Those two columns are 105 apart because there
        // are fifteen blocks of seven between block 0's start and this block's.
        projectileFrame15 = reader.GetField<float>(121);
        projectile15 = reader.GetField<string>(122);
        projectileSound15 = reader.GetField<string>(123);
        finishFrame15 = reader.GetField<float>(124);
        finishFxPrefeb15 = reader.GetField<string>(125);
        finishSound15 = reader.GetField<string>(126);
        damagedFrame15 = reader.GetField<float>(127);
        // Block 16 starts at 16 + 112 = 128, and its damaged frame is at 134.
        projectileFrame16 = reader.GetField<float>(128);
        projectile16 = reader.GetField<string>(129);
        projectileSound16 = reader.GetField<string>(130);
        finishFrame16 = reader.GetField<float>(131);
        finishFxPrefeb16 = reader.GetField<string>(132);
        finishSound16 = reader.GetField<string>(133);
        damagedFrame16 = reader.GetField<float>(134);
        // Block 17 starts at 135. Column 137 is its projectile sound.
        projectileFrame17 = reader.GetField<float>(135);
        projectile17 = reader.GetField<string>(136);
        projectileSound17 = reader.GetField<string>(137);
        finishFrame17 = reader.GetField<float>(138);
        finishFxPrefeb17 = reader.GetField<string>(139);
        finishSound17 = reader.GetField<string>(140);
        damagedFrame17 = reader.GetField<float>(141);
        // Block 18 starts at 142. Its finish frame is at 142 + 3 = 145.
        projectileFrame18 = reader.GetField<float>(142);
        projectile18 = reader.GetField<string>(143);
        projectileSound18 = reader.GetField<string>(144);
        finishFrame18 = reader.GetField<float>(145);
        finishFxPrefeb18 = reader.GetField<string>(146);
        finishSound18 = reader.GetField<string>(147);
        damagedFrame18 = reader.GetField<float>(148);
        // Block 19 starts at 16 + 133 = 149 and ends at 155, the highest column read, so a row
        // needs 156 fields in all. A shorter record reaches an index the reader does not have; how
        // that is handled depends on the reader's configuration, and by default CsvHelper throws.
        projectileFrame19 = reader.GetField<float>(149);
        projectile19 = reader.GetField<string>(150);
        projectileSound19 = reader.GetField<string>(151);
        finishFrame19 = reader.GetField<float>(152);
        finishFxPrefeb19 = reader.GetField<string>(153);
        finishSound19 = reader.GetField<string>(154);
        damagedFrame19 = reader.GetField<float>(155);

    }


    /// <summary>
    /// Each i-prefixed constant is the column read by ReadData and the case in GetValueAtIndex for
    /// the property declared after it. Being byte, the constants can go up to 255. At seven columns
    /// per block that fits blocks up to number 33, whose damaged frame would be 22 + 7 × 33 = 253.
    /// </summary>
    public const byte iCreatureId = 0;
    /// <summary>
    /// SerializeField makes Unity serialize this private field under its own name, underscore
    /// included. Renaming it loses values already saved in assets unless the rename is mapped with
    /// FormerlySerializedAs.
    /// </summary>
    [SerializeField]
    private int _creatureId;
    /// <summary>
    /// The setter stores whatever int it receives, with no range or format check. Only ReadData
    /// routes the value through DataFunc.ConvertHexU32.
    /// </summary>
    public int creatureId { get { return _creatureId; } set { _creatureId = value; } }

    /// <summary>
    /// Index 1 is the first text column. A new instance leaves the string null until ReadData or
    /// the setter assigns it.
    /// </summary>
    public const byte iCreaturePrefeb = 1;
    [SerializeField]
    private string _creaturePrefeb;
    public string creaturePrefeb { get { return _creaturePrefeb; } set { _creaturePrefeb = value; } }

    /// <summary>
    /// iSkillNo is 2. The backing field is a byte, so the property cannot hold values above 255
    /// whichever way it is set.
    /// </summary>
    public const byte iSkillNo = 2;
    [SerializeField]
    private byte _skillNo;
    public byte skillNo { get { return _skillNo; } set { _skillNo = value; } }

    /// <summary>
    /// Index 3 matches the ConvertHexU32 read in ReadData. Like creatureId, the field is a plain
    /// int with no check of its own.
    /// </summary>
    public const byte iSkillId = 3;
    [SerializeField]
    private int _skillId;
    public int skillId { get { return _skillId; } set { _skillId = value; } }

    /// <summary>
    /// hit01 is explicitly initialised to false, which is also the bool default. A fresh instance
    /// and one read from a false cell therefore look the same.
    /// </summary>
    public const byte iHit01 = 4;
    [SerializeField]
    private bool _hit01 = false;
    public bool hit01 { get { return _hit01; } set { _hit01 = value; } }

    /// <summary>
    /// Indices 5 and 6 are the two cast-time text values. They start null on a new instance.
    /// </summary>
    public const byte iCastFxPrefeb = 5;
    [SerializeField]
    private string _castFxPrefeb;
    public string castFxPrefeb { get { return _castFxPrefeb; } set { _castFxPrefeb = value; } }

    public const byte iCastSound = 6;
    [SerializeField]
    private string _castSound;
    public string castSound { get { return _castSound; } set { _castSound = value; } }

    /// <summary>
    /// The voice text and frame fields alternate to mirror the interleaved columns 7 to 14. Within
    /// a slot the two constants differ by exactly 1, and consecutive slots differ by 2.
    /// </summary>
    public const byte iCastVoice0 = 7;
    [SerializeField]
    private string _castVoice0;
    public string castVoice0 { get { return _castVoice0; } set { _castVoice0 = value; } }

    /// <summary>
    /// The explicit 0f equals the float default, so a voice frame never set reads as 0.
    /// </summary>
    public const byte iCastVoiceFrame0 = 8;
    [SerializeField]
    private float _castVoiceFrame0 = 0f;
    public float castVoiceFrame0 { get { return _castVoiceFrame0; } set { _castVoiceFrame0 = value; } }

    /// <summary>
    /// Slot 1 constants are 9 and 10, that is 7 + 2 and 8 + 2.
    /// </summary>
    public const byte iCastVoice1 = 9;
    [SerializeField]
    private string _castVoice1;
    public string castVoice1 { get { return _castVoice1; } set { _castVoice1 = value; } }

    public const byte iCastVoiceFrame1 = 10;
    [SerializeField]
    private float _castVoiceFrame1 = 0f;
    public float castVoiceFrame1 { get { return _castVoiceFrame1; } set { _castVoiceFrame1 = value; } }

    /// <summary>
    /// Slot 2 constants are 11 and 12, which is 7 + 2 × 2 and 8 + 2 × 2.
    /// </summary>
    public const byte iCastVoice2 = 11;
    [SerializeField]
    private string _castVoice2;
    public string castVoice2 { get { return _castVoice2; } set { _castVoice2 = value; } }

    public const byte iCastVoiceFrame2 = 12;
    [SerializeField]
    private float _castVoiceFrame2 = 0f;
    public float castVoiceFrame2 { get { return _castVoiceFrame2; } set { _castVoiceFrame2 = value; } }

    /// <summary>
    /// Slot 3 is the last voice slot. Its constants 13 and 14 are followed directly by extraAniTime
    /// at 15.
    /// </summary>
    public const byte iCastVoice3 = 13;
    [SerializeField]
    private string _castVoice3;
    public string castVoice3 { get { return _castVoice3; } set { _castVoice3 = value; } }

    public const byte iCastVoiceFrame3 = 14;
    [SerializeField]
    private float _castVoiceFrame3 = 0f;
    public float castVoiceFrame3 { get { return _castVoiceFrame3; } set { _castVoiceFrame3 = value; } }

    /// <summary>
    /// extraAniTime sits at 15, one past the last voice frame. It is the only float column not
    /// paired with a text column.
    /// </summary>
    public const byte iExtraAniTime = 15;
    [SerializeField]
    private float _extraAniTime = 0f;
    public float extraAniTime { get { return _extraAniTime; } set { _extraAniTime = value; } }

    /// <summary>
    /// Block 0 constants run 16 to 22. Each later block's constants are these plus 7 times the
    /// block number.
    /// </summary>
    public const byte iProjectileFrame0 = 16;
    [SerializeField]
    private float _projectileFrame0 = 0f;
    public float projectileFrame0 { get { return _projectileFrame0; } set { _projectileFrame0 = value; } }

    /// <summary>
    /// The projectile text is always at block offset 1, here 17 = 16 + 1.
    /// </summary>
    public const byte iProjectile0 = 17;
    [SerializeField]
    private string _projectile0;
    public string projectile0 { get { return _projectile0; } set { _projectile0 = value; } }

    public const byte iProjectileSound0 = 18;
    [SerializeField]
    private string _projectileSound0;
    public string projectileSound0 { get { return _projectileSound0; } set { _projectileSound0 = value; } }

    /// <summary>
    /// The finish frame is always at block offset 3, here 19 = 16 + 3. Its float starts at 0f like
    /// every frame field.
    /// </summary>
    public const byte iFinishFrame0 = 19;
    [SerializeField]
    private float _finishFrame0 = 0f;
    public float finishFrame0 { get { return _finishFrame0; } set { _finishFrame0 = value; } }

    public const byte iFinishFxPrefeb0 = 20;
    [SerializeField]
    private string _finishFxPrefeb0;
    public string finishFxPrefeb0 { get { return _finishFxPrefeb0; } set { _finishFxPrefeb0 = value; } }

    public const byte iFinishSound0 = 21;
    [SerializeField]
    private string _finishSound0;
    public string finishSound0 { get { return _finishSound0; } set { _finishSound0 = value; } }

    /// <summary>
    /// The damaged frame closes each block at offset 6, here 22, and the next block begins at 23.
    /// </summary>
    public const byte iDamagedFrame0 = 22;
    [SerializeField]
    private float _damagedFrame0 = 0f;
    public float damagedFrame0 { get { return _damagedFrame0; } set { _damagedFrame0 = value; } }

    /// <summary>
    /// Block 1 constants run 23 to 29, i.e. block 0's constants plus 7.
    /// </summary>
    public const byte iProjectileFrame1 = 23;
    [SerializeField]
    private float _projectileFrame1 = 0f;
    public float projectileFrame1 { get { return _projectileFrame1; } set { _projectileFrame1 = value; } }

    public const byte iProjectile1 = 24;
    [SerializeField]
    private string _projectile1;
    public string projectile1 { get { return _projectile1; } set { _projectile1 = value; } }

    public const byte iProjectileSound1 = 25;
    [SerializeField]
    private string _projectileSound1;
    public string projectileSound1 { get { return _projectileSound1; } set { _projectileSound1 = value; } }

    public const byte iFinishFrame1 = 26;
    [SerializeField]
    private float _finishFrame1 = 0f;
    public float finishFrame1 { get { return _finishFrame1; } set { _finishFrame1 = value; } }

    public const byte iFinishFxPrefeb1 = 27;
    [SerializeField]
    private string _finishFxPrefeb1;
    public string finishFxPrefeb1 { get { return _finishFxPrefeb1; } set { _finishFxPrefeb1 = value; } }

    public const byte iFinishSound1 = 28;
    [SerializeField]
    private string _finishSound1;
    public string finishSound1 { get { return _finishSound1; } set { _finishSound1 = value; } }

    public const byte iDamagedFrame1 = 29;
    [SerializeField]
    private float _damagedFrame1 = 0f;
    public float damagedFrame1 { get { return _damagedFrame1; } set { _damagedFrame1 = value; } }

    /// <summary>
    /// Block 2 constants run 30 to 36. For example, iFinishFxPrefeb2 is 30 + 4 = 34.
    /// </summary>
    public const byte iProjectileFrame2 = 30;
    [SerializeField]
    private float _projectileFrame2 = 0f;
    public float projectileFrame2 { get { return _projectileFrame2; } set { _projectileFrame2 = value; } }

    public const byte iProjectile2 = 31;
    [SerializeField]
    private string _projectile2;
    public string projectile2 { get { return _projectile2; } set { _projectile2 = value; } }

    public const byte iProjectileSound2 = 32;
    [SerializeField]
    private string _projectileSound2;
    public string projectileSound2 { get { return _projectileSound2; } set { _projectileSound2 = value; } }

    public const byte iFinishFrame2 = 33;
    [SerializeField]
    private float _finishFrame2 = 0f;
    public float finishFrame2 { get { return _finishFrame2; } set { _finishFrame2 = value; } }

    public const byte iFinishFxPrefeb2 = 34;
    [SerializeField]
    private string _finishFxPrefeb2;
    public string finishFxPrefeb2 { get { return _finishFxPrefeb2; } set { _finishFxPrefeb2 = value; } }

    public const byte iFinishSound2 = 35;
    [SerializeField]
    private string _finishSound2;
    public string finishSound2 { get { return _finishSound2; } set { _finishSound2 = value; } }

    public const byte iDamagedFrame2 = 36;
    [SerializeField]
    private float _damagedFrame2 = 0f;
    public float damagedFrame2 { get { return _damagedFrame2; } set { _damagedFrame2 = value; } }

    /// <summary>
    /// Block 3 constants run 37 to 43. iDamagedFrame3 is 37 + 6 = 43.
    /// </summary>
    public const byte iProjectileFrame3 = 37;
    [SerializeField]
    private float _projectileFrame3 = 0f;
    public float projectileFrame3 { get { return _projectileFrame3; } set { _projectileFrame3 = value; } }

    public const byte iProjectile3 = 38;
    [SerializeField]
    private string _projectile3;
    public string projectile3 { get { return _projectile3; } set { _projectile3 = value; } }

    public const byte iProjectileSound3 = 39;
    [SerializeField]
    private string _projectileSound3;
    public string projectileSound3 { get { return _projectileSound3; } set { _projectileSound3 = value; } }

    public const byte iFinishFrame3 = 40;
    [SerializeField]
    private float _finishFrame3 = 0f;
    public float finishFrame3 { get { return _finishFrame3; } set { _finishFrame3 = value; } }

    public const byte iFinishFxPrefeb3 = 41;
    [SerializeField]
    private string _finishFxPrefeb3;
    public string finishFxPrefeb3 { get { return _finishFxPrefeb3; } set { _finishFxPrefeb3 = value; } }

    public const byte iFinishSound3 = 42;
    [SerializeField]
    private string _finishSound3;
    public string finishSound3 { get { return _finishSound3; } set { _finishSound3 = value; } }

    public const byte iDamagedFrame3 = 43;
    [SerializeField]
    private float _damagedFrame3 = 0f;
    public float damagedFrame3 { get { return _damagedFrame3; } set { _damagedFrame3 = value; } }

    /// <summary>
    /// Block 4 constants run 44 to 50.
    /// </summary>
    public const byte iProjectileFrame4 = 44;
    [SerializeField]
    private float _projectileFrame4 = 0f;
    public float projectileFrame4 { get { return _projectileFrame4; } set { _projectileFrame4 = value; } }

    public const byte iProjectile4 = 45;
    [SerializeField]
    private string _projectile4;
    public string projectile4 { get { return _projectile4; } set { _projectile4 = value; } }

    public const byte iProjectileSound4 = 46;
    [SerializeField]
    private string _projectileSound4;
    public string projectileSound4 { get { return _projectileSound4; } set { _projectileSound4 = value; } }

    public const byte iFinishFrame4 = 47;
    [SerializeField]
    private float _finishFrame4 = 0f;
    public float finishFrame4 { get { return _finishFrame4; } set { _finishFrame4 = value; } }

    public const byte iFinishFxPrefeb4 = 48;
    [SerializeField]
    private string _finishFxPrefeb4;
    public string finishFxPrefeb4 { get { return _finishFxPrefeb4; } set { _finishFxPrefeb4 = value; } }

    public const byte iFinishSound4 = 49;
    [SerializeField]
    private string _finishSound4;
    public string finishSound4 { get { return _finishSound4; } set { _finishSound4 = value; } }

    public const byte iDamagedFrame4 = 50;
    [SerializeField]
    private float _damagedFrame4 = 0f;
    public float damagedFrame4 { get { return _damagedFrame4; } set { _damagedFrame4 = value; } }

    /// <summary>
    /// Block 5 constants run 51 to 57. iProjectileSound5 is 51 + 2 = 53.
    /// </summary>
    public const byte iProjectileFrame5 = 51;
    [SerializeField]
    private float _projectileFrame5 = 0f;
    public float projectileFrame5 { get { return _projectileFrame5; } set { _projectileFrame5 = value; } }

    public const byte iProjectile5 = 52;
    [SerializeField]
    private string _projectile5;
    public string projectile5 { get { return _projectile5; } set { _projectile5 = value; } }

    public const byte iProjectileSound5 = 53;
    [SerializeField]
    private string _projectileSound5;
    public string projectileSound5 { get { return _projectileSound5; } set { _projectileSound5 = value; } }

    public const byte iFinishFrame5 = 54;
    [SerializeField]
    private float _finishFrame5 = 0f;
    public float finishFrame5 { get { return _finishFrame5; } set { _finishFrame5 = value; } }

    public const byte iFinishFxPrefeb5 = 55;
    [SerializeField]
    private string _finishFxPrefeb5;
    public string finishFxPrefeb5 { get { return _finishFxPrefeb5; } set { _finishFxPrefeb5 = value; } }

    public const byte iFinishSound5 = 56;
    [SerializeField]
    private string _finishSound5;
    public string finishSound5 { get { return _finishSound5; } set { _finishSound5 = value; } }

    public const byte iDamagedFrame5 = 57;
    [SerializeField]
    private float _damagedFrame5 = 0f;
    public float damagedFrame5 { get { return _damagedFrame5; } set { _damagedFrame5 = value; } }

    /// <summary>
    /// Block 6 constants run 58 to 64.
    /// </summary>
    public const byte iProjectileFrame6 = 58;
    [SerializeField]
    private float _projectileFrame6 = 0f;
    public float projectileFrame6 { get { return _projectileFrame6; } set { _projectileFrame6 = value; } }

    public const byte iProjectile6 = 59;
    [SerializeField]
    private string _projectile6;
    public string projectile6 { get { return _projectile6; } set { _projectile6 = value; } }

    public const byte iProjectileSound6 = 60;
    [SerializeField]
    private string _projectileSound6;
    public string projectileSound6 { get { return _projectileSound6; } set { _projectileSound6 = value; } }

    public const byte iFinishFrame6 = 61;
    [SerializeField]
    private float _finishFrame6 = 0f;
    public float finishFrame6 { get { return _finishFrame6; } set { _finishFrame6 = value; } }

    public const byte iFinishFxPrefeb6 = 62;
    [SerializeField]
    private string _finishFxPrefeb6;
    public string finishFxPrefeb6 { get { return _finishFxPrefeb6; } set { _finishFxPrefeb6 = value; } }

    public const byte iFinishSound6 = 63;
    [SerializeField]
    private string _finishSound6;
    public string finishSound6 { get { return _finishSound6; } set { _finishSound6 = value; } }

    public const byte iDamagedFrame6 = 64;
    [SerializeField]
    private float _damagedFrame6 = 0f;
    public float damagedFrame6 { get { return _damagedFrame6; } set { _damagedFrame6 = value; } }

    /// <summary>
    /// Block 7 constants run 65 to 71. iFinishFrame7 is 65 + 3 = 68.
    /// </summary>
    public const byte iProjectileFrame7 = 65;
    [SerializeField]
    private float _projectileFrame7 = 0f;
    public float projectileFrame7 { get { return _projectileFrame7; } set { _projectileFrame7 = value; } }

    public const byte iProjectile7 = 66;
    [SerializeField]
    private string _projectile7;
    public string projectile7 { get { return _projectile7; } set { _projectile7 = value; } }

    public const byte iProjectileSound7 = 67;
    [SerializeField]
    private string _projectileSound7;
    public string projectileSound7 { get { return _projectileSound7; } set { _projectileSound7 = value; } }

    public const byte iFinishFrame7 = 68;
    [SerializeField]
    private float _finishFrame7 = 0f;
    public float finishFrame7 { get { return _finishFrame7; } set { _finishFrame7 = value; } }

    public const byte iFinishFxPrefeb7 = 69;
    [SerializeField]
    private string _finishFxPrefeb7;
    public string finishFxPrefeb7 { get { return _finishFxPrefeb7; } set { _finishFxPrefeb7 = value; } }

    public const byte iFinishSound7 = 70;
    [SerializeField]
    private string _finishSound7;
    public string finishSound7 { get { return _finishSound7; } set { _finishSound7 = value; } }

    public const byte iDamagedFrame7 = 71;
    [SerializeField]
    private float _damagedFrame7 = 0f;
    public float damagedFrame7 { get { return _damagedFrame7; } set { _damagedFrame7 = value; } }

    /// <summary>
    /// Block 8 constants run 72 to 78.
    /// </summary>
    public const byte iProjectileFrame8 = 72;
    [SerializeField]
    private float _projectileFrame8 = 0f;
    public float projectileFrame8 { get { return _projectileFrame8; } set { _projectileFrame8 = value; } }

    public const byte iProjectile8 = 73;
    [SerializeField]
    private string _projectile8;
    public string projectile8 { get { return _projectile8; } set { _projectile8 = value; } }

    public const byte iProjectileSound8 = 74;
    [SerializeField]
    private string _projectileSound8;
    public string projectileSound8 { get { return _projectileSound8; } set { _projectileSound8 = value; } }

    public const byte iFinishFrame8 = 75;
    [SerializeField]
    private float _finishFrame8 = 0f;
    public float finishFrame8 { get { return _finishFrame8; } set { _finishFrame8 = value; } }

    public const byte iFinishFxPrefeb8 = 76;
    [SerializeField]
    private string _finishFxPrefeb8;
    public string finishFxPrefeb8 { get { return _finishFxPrefeb8; } set { _finishFxPrefeb8 = value; } }

    public const byte iFinishSound8 = 77;
    [SerializeField]
    private string _finishSound8;
    public string finishSound8 { get { return _finishSound8; } set { _finishSound8 = value; } }

    public const byte iDamagedFrame8 = 78;
    [SerializeField]
    private float _damagedFrame8 = 0f;
    public float damagedFrame8 { get { return _damagedFrame8; } set { _damagedFrame8 = value; } }

    /// <summary>
    /// Block 9 constants run 79 to 85. iFinishSound9 is 79 + 5 = 84.
    /// </summary>
    public const byte iProjectileFrame9 = 79;
    [SerializeField]
    private float _projectileFrame9 = 0f;
    public float projectileFrame9 { get { return _projectileFrame9; } set { _projectileFrame9 = value; } }

    public const byte iProjectile9 = 80;
    [SerializeField]
    private string _projectile9;
    public string projectile9 { get { return _projectile9; } set { _projectile9 = value; } }

    public const byte iProjectileSound9 = 81;
    [SerializeField]
    private string _projectileSound9;
    public string projectileSound9 { get { return _projectileSound9; } set { _projectileSound9 = value; } }

    public const byte iFinishFrame9 = 82;
    [SerializeField]
    private float _finishFrame9 = 0f;
    public float finishFrame9 { get { return _finishFrame9; } set { _finishFrame9 = value; } }

    public const byte iFinishFxPrefeb9 = 83;
    [SerializeField]
    private string _finishFxPrefeb9;
    public string finishFxPrefeb9 { get { return _finishFxPrefeb9; } set { _finishFxPrefeb9 = value; } }

    public const byte iFinishSound9 = 84;
    [SerializeField]
    private string _finishSound9;
    public string finishSound9 { get { return _finishSound9; } set { _finishSound9 = value; } }

    public const byte iDamagedFrame9 = 85;
    [SerializeField]
    private float _damagedFrame9 = 0f;
    public float damagedFrame9 { get { return _damagedFrame9; } set { _damagedFrame9 = value; } }

    /// <summary>
    /// Block 10 constants run 86 to 92.
    /// </summary>
    public const byte iProjectileFrame10 = 86;
    [SerializeField]
    private float _projectileFrame10 = 0f;
    public float projectileFrame10 { get { return _projectileFrame10; } set { _projectileFrame10 = value; } }

    public const byte iProjectile10 = 87;
    [SerializeField]
    private string _projectile10;
    public string projectile10 { get { return _projectile10; } set { _projectile10 = value; } }

    public const byte iProjectileSound10 = 88;
    [SerializeField]
    private string _projectileSound10;
    public string projectileSound10 { get { return _projectileSound10; } set { _projectileSound10 = value; } }

    public const byte iFinishFrame10 = 89;
    [SerializeField]
    private float _finishFrame10 = 0f;
    public float finishFrame10 { get { return _finishFrame10; } set { _finishFrame10 = value; } }

    public const byte iFinishFxPrefeb10 = 90;
    [SerializeField]
    private string _finishFxPrefeb10;
    public string finishFxPrefeb10 { get { return _finishFxPrefeb10; } set { _finishFxPrefeb10 = value; } }

    public const byte iFinishSound10 = 91;
    [SerializeField]
    private string _finishSound10;
    public string finishSound10 { get { return _finishSound10; } set { _finishSound10 = value; } }

    public const byte iDamagedFrame10 = 92;
    [SerializeField]
    private float _damagedFrame10 = 0f;
    public float damagedFrame10 { get { return _damagedFrame10; } set { _damagedFrame10 = value; } }

    /// <summary>
    /// Block 11 constants run 93 to 99. iDamagedFrame11 is 99, the last two-digit index.
    /// </summary>
    public const byte iProjectileFrame11 = 93;
    [SerializeField]
    private float _projectileFrame11 = 0f;
    public float projectileFrame11 { get { return _projectileFrame11; } set { _projectileFrame11 = value; } }

    public const byte iProjectile11 = 94;
    [SerializeField]
    private string _projectile11;
    public string projectile11 { get { return _projectile11; } set { _projectile11 = value; } }

    public const byte iProjectileSound11 = 95;
    [SerializeField]
    private string _projectileSound11;
    public string projectileSound11 { get { return _projectileSound11; } set { _projectileSound11 = value; } }

    public const byte iFinishFrame11 = 96;
    [SerializeField]
    private float _finishFrame11 = 0f;
    public float finishFrame11 { get { return _finishFrame11; } set { _finishFrame11 = value; } }

    public const byte iFinishFxPrefeb11 = 97;
    [SerializeField]
    private string _finishFxPrefeb11;
    public string finishFxPrefeb11 { get { return _finishFxPrefeb11; } set { _finishFxPrefeb11 = value; } }

    public const byte iFinishSound11 = 98;
    [SerializeField]
    private string _finishSound11;
    public string finishSound11 { get { return _finishSound11; } set { _finishSound11 = value; } }

    public const byte iDamagedFrame11 = 99;
    [SerializeField]
    private float _damagedFrame11 = 0f;
    public float damagedFrame11 { get { return _damagedFrame11; } set { _damagedFrame11 = value; } }

    /// <summary>
    /// Block 12 constants run 100 to 106.
    /// </summary>
    public const byte iProjectileFrame12 = 100;
    [SerializeField]
    private float _projectileFrame12 = 0f;
    public float projectileFrame12 { get { return _projectileFrame12; } set { _projectileFrame12 = value; } }

    public const byte iProjectile12 = 101;
    [SerializeField]
    private string _projectile12;
    public string projectile12 { get { return _projectile12; } set { _projectile12 = value; } }

    public const byte iProjectileSound12 = 102;
    [SerializeField]
    private string _projectileSound12;
    public string projectileSound12 { get { return _projectileSound12; } set { _projectileSound12 = value; } }

    public const byte iFinishFrame12 = 103;
    [SerializeField]
    private float _finishFrame12 = 0f;
    public float finishFrame12 { get { return _finishFrame12; } set { _finishFrame12 = value; } }

    public const byte iFinishFxPrefeb12 = 104;
    [SerializeField]
    private string _finishFxPrefeb12;
    public string finishFxPrefeb12 { get { return _finishFxPrefeb12; } set { _finishFxPrefeb12 = value; } }

    public const byte iFinishSound12 = 105;
    [SerializeField]
    private string _finishSound12;
    public string finishSound12 { get { return _finishSound12; } set { _finishSound12 = value; } }

    public const byte iDamagedFrame12 = 106;
    [SerializeField]
    private float _damagedFrame12 = 0f;
    public float damagedFrame12 { get { return _damagedFrame12; } set { _damagedFrame12 = value; } }

    /// <summary>
    /// Block 13 constants run 107 to 113.
    /// </summary>
    public const byte iProjectileFrame13 = 107;
    [SerializeField]
    private float _projectileFrame13 = 0f;
    public float projectileFrame13 { get { return _projectileFrame13; } set { _projectileFrame13 = value; } }

    public const byte iProjectile13 = 108;
    [SerializeField]
    private string _projectile13;
    public string projectile13 { get { return _projectile13; } set { _projectile13 = value; } }

    public const byte iProjectileSound13 = 109;
    [SerializeField]
    private string _projectileSound13;
    public string projectileSound13 { get { return _projectileSound13; } set { _projectileSound13 = value; } }

    public const byte iFinishFrame13 = 110;
    [SerializeField]
    private float _finishFrame13 = 0f;
    public float finishFrame13 { get { return _finishFrame13; } set { _finishFrame13 = value; } }

    public const byte iFinishFxPrefeb13 = 111;
    [SerializeField]
    private string _finishFxPrefeb13;
    public string finishFxPrefeb13 { get { return _finishFxPrefeb13; } set { _finishFxPrefeb13 = value; } }

    public const byte iFinishSound13 = 112;
    [SerializeField]
    private string _finishSound13;
    public string finishSound13 { get { return _finishSound13; } set { _finishSound13 = value; } }

    public const byte iDamagedFrame13 = 113;
    [SerializeField]
    private float _damagedFrame13 = 0f;
    public float damagedFrame13 { get { return _damagedFrame13; } set { _damagedFrame13 = value; } }

    /// <summary>
    /// Block 14 constants run 114 to 120.
    /// </summary>
    public const byte iProjectileFrame14 = 114;
    [SerializeField]
    private float _projectileFrame14 = 0f;
    public float projectileFrame14 { get { return _projectileFrame14; } set { _projectileFrame14 = value; } }

    public const byte iProjectile14 = 115;
    [SerializeField]
    private string _projectile14;
    public string projectile14 { get { return _projectile14; } set { _projectile14 = value; } }

    public const byte iProjectileSound14 = 116;
    [SerializeField]
    private string _projectileSound14;
    public string projectileSound14 { get { return _projectileSound14; } set { _projectileSound14 = value; } }

    public const byte iFinishFrame14 = 117;
    [SerializeField]
    private float _finishFrame14 = 0f;
    public float finishFrame14 { get { return _finishFrame14; } set { _finishFrame14 = value; } }

    public const byte iFinishFxPrefeb14 = 118;
    [SerializeField]
    private string _finishFxPrefeb14;
    public string finishFxPrefeb14 { get { return _finishFxPrefeb14; } set { _finishFxPrefeb14 = value; } }

    public const byte iFinishSound14 = 119;
    [SerializeField]
    private string _finishSound14;
    public string finishSound14 { get { return _finishSound14; } set { _finishSound14 = value; } }

    public const byte iDamagedFrame14 = 120;
    [SerializeField]
    private float _damagedFrame14 = 0f;
    public float damagedFrame14 { get { return _damagedFrame14; } set { _damagedFrame14 = value; } }

    /// <summary>
    /// Block 15 constants run 121 to 127. 127 is the largest value a signed byte could hold, which
    /// does not matter here because the constants are unsigned bytes.
    /// </summary>
    public const byte iProjectileFrame15 = 121;
    [SerializeField]
    private float _projectileFrame15 = 0f;
    public float projectileFrame15 { get { return _projectileFrame15; } set { _projectileFrame15 = value; } }

    public const byte iProjectile15 = 122;
    [SerializeField]
    private string _projectile15;
    public string projectile15 { get { return _projectile15; } set { _projectile15 = value; } }

    public const byte iProjectileSound15 = 123;
    [SerializeField]
    private string _projectileSound15;
    public string projectileSound15 { get { return _projectileSound15; } set { _projectileSound15 = value; } }

    public const byte iFinishFrame15 = 124;
    [SerializeField]
    private float _finishFrame15 = 0f;
    public float finishFrame15 { get { return _finishFrame15; } set { _finishFrame15 = value; } }

    public const byte iFinishFxPrefeb15 = 125;
    [SerializeField]
    private string _finishFxPrefeb15;
    public string finishFxPrefeb15 { get { return _finishFxPrefeb15; } set { _finishFxPrefeb15 = value; } }

    public const byte iFinishSound15 = 126;
    [SerializeField]
    private string _finishSound15;
    public string finishSound15 { get { return _finishSound15; } set { _finishSound15 = value; } }

    public const byte iDamagedFrame15 = 127;
    [SerializeField]
    private float _damagedFrame15 = 0f;
    public float damagedFrame15 { get { return _damagedFrame15; } set { _damagedFrame15 = value; } }

    /// <summary>
    /// Block 16 constants run 128 to 134.
    /// </summary>
    public const byte iProjectileFrame16 = 128;
    [SerializeField]
    private float _projectileFrame16 = 0f;
    public float projectileFrame16 { get { return _projectileFrame16; } set { _projectileFrame16 = value; } }

    public const byte iProjectile16 = 129;
    [SerializeField]
    private string _projectile16;
    public string projectile16 { get { return _projectile16; } set { _projectile16 = value; } }

    public const byte iProjectileSound16 = 130;
    [SerializeField]
    private string _projectileSound16;
    public string projectileSound16 { get { return _projectileSound16; } set { _projectileSound16 = value; } }

    public const byte iFinishFrame16 = 131;
    [SerializeField]
    private float _finishFrame16 = 0f;
    public float finishFrame16 { get { return _finishFrame16; } set { _finishFrame16 = value; } }

    public const byte iFinishFxPrefeb16 = 132;
    [SerializeField]
    private string _finishFxPrefeb16;
    public string finishFxPrefeb16 { get { return _finishFxPrefeb16; } set { _finishFxPrefeb16 = value; } }

    public const byte iFinishSound16 = 133;
    [SerializeField]
    private string _finishSound16;
    public string finishSound16 { get { return _finishSound16; } set { _finishSound16 = value; } }

    public const byte iDamagedFrame16 = 134;
    [SerializeField]
    private float _damagedFrame16 = 0f;
    public float damagedFrame16 { get { return _damagedFrame16; } set { _damagedFrame16 = value; } }

    /// <summary>
    /// Block 17 constants run 135 to 141.
    /// </summary>
    public const byte iProjectileFrame17 = 135;
    [SerializeField]
    private float _projectileFrame17 = 0f;
    public float projectileFrame17 { get { return _projectileFrame17; } set { _projectileFrame17 = value; } }

    public const byte iProjectile17 = 136;
    [SerializeField]
    private string _projectile17;
    public string projectile17 { get { return _projectile17; } set { _projectile17 = value; } }

    public const byte iProjectileSound17 = 137;
    [SerializeField]
    private string _projectileSound17;
    public string projectileSound17 { get { return _projectileSound17; } set { _projectileSound17 = value; } }

    public const byte iFinishFrame17 = 138;
    [SerializeField]
    private float _finishFrame17 = 0f;
    public float finishFrame17 { get { return _finishFrame17; } set { _finishFrame17 = value; } }

    public const byte iFinishFxPrefeb17 = 139;
    [SerializeField]
    private string _finishFxPrefeb17;
    public string finishFxPrefeb17 { get { return _finishFxPrefeb17; } set { _finishFxPrefeb17 = value; } }

    public const byte iFinishSound17 = 140;
    [SerializeField]
    private string _finishSound17;
    public string finishSound17 { get { return _finishSound17; } set { _finishSound17 = value; } }

    public const byte iDamagedFrame17 = 141;
    [SerializeField]
    private float _damagedFrame17 = 0f;
    public float damagedFrame17 { get { return _damagedFrame17; } set { _damagedFrame17 = value; } }

    /// <summary>
    /// Block 18 constants run 142 to 148.
    /// </summary>
    public const byte iProjectileFrame18 = 142;
    [SerializeField]
    private float _projectileFrame18 = 0f;
    public float projectileFrame18 { get { return _projectileFrame18; } set { _projectileFrame18 = value; } }

    public const byte iProjectile18 = 143;
    [SerializeField]
    private string _projectile18;
    public string projectile18 { get { return _projectile18; } set { _projectile18 = value; } }

    public const byte iProjectileSound18 = 144;
    [SerializeField]
    private string _projectileSound18;
    public string projectileSound18 { get { return _projectileSound18; } set { _projectileSound18 = value; } }

    public const byte iFinishFrame18 = 145;
    [SerializeField]
    private float _finishFrame18 = 0f;
    public float finishFrame18 { get { return _finishFrame18; } set { _finishFrame18 = value; } }

    public const byte iFinishFxPrefeb18 = 146;
    [SerializeField]
    private string _finishFxPrefeb18;
    public string finishFxPrefeb18 { get { return _finishFxPrefeb18; } set { _finishFxPrefeb18 = value; } }

    public const byte iFinishSound18 = 147;
    [SerializeField]
    private string _finishSound18;
    public string finishSound18 { get { return _finishSound18; } set { _finishSound18 = value; } }

    public const byte iDamagedFrame18 = 148;
    [SerializeField]
    private float _damagedFrame18 = 0f;
    public float damagedFrame18 { get { return _damagedFrame18; } set { _damagedFrame18 = value; } }

    /// <summary>
    /// Block 19 constants run 149 to 155. iDamagedFrame19 at 155 is the highest constant, leaving
    /// 100 spare values in the byte range.
    /// </summary>
    public const byte iProjectileFrame19 = 149;
    [SerializeField]
    private float _projectileFrame19 = 0f;
    public float projectileFrame19 { get { return _projectileFrame19; } set { _projectileFrame19 = value; } }

    public const byte iProjectile19 = 150;
    [SerializeField]
    private string _projectile19;
    public string projectile19 { get { return _projectile19; } set { _projectile19 = value; } }

    public const byte iProjectileSound19 = 151;
    [SerializeField]
    private string _projectileSound19;
    public string projectileSound19 { get { return _projectileSound19; } set { _projectileSound19 = value; } }

    public const byte iFinishFrame19 = 152;
    [SerializeField]
    private float _finishFrame19 = 0f;
    public float finishFrame19 { get { return _finishFrame19; } set { _finishFrame19 = value; } }

    public const byte iFinishFxPrefeb19 = 153;
    [SerializeField]
    private string _finishFxPrefeb19;
    public string finishFxPrefeb19 { get { return _finishFxPrefeb19; } set { _finishFxPrefeb19 = value; } }

    public const byte iFinishSound19 = 154;
    [SerializeField]
    private string _finishSound19;
    public string finishSound19 { get { return _finishSound19; } set { _finishSound19 = value; } }

    public const byte iDamagedFrame19 = 155;
    [SerializeField]
    private float _damagedFrame19 = 0f;
    public float damagedFrame19 { get { return _damagedFrame19; } set { _damagedFrame19 = value; } }

    /// <summary>
    /// Returns the property whose column constant equals index, as an object. Int, byte, bool and
    /// float values come back as boxed copies, so changing the returned object does not touch this
    /// instance. An index outside 0 to 155 falls through to null, and so does a string property
    /// that is still null, so a null result alone does not show that the index was invalid.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        // Each case number must equal the matching i-constant and ReadData column. For example,
        // GetValueAtIndex(iSkillNo) hits case 2 and returns a boxed byte, so a caller must unbox
        // it as byte; unboxing it directly as int throws InvalidCastException.
        switch (index)
        {
            // Cases 0 and 3 return boxed int, and case 4 returns a boxed bool.
            case 0: return creatureId;
            case 1: return creaturePrefeb;
            case 2: return skillNo;
            case 3: return skillId;
            case 4: return hit01;
            case 5: return castFxPrefeb;
            case 6: return castSound;
            // Voice cases alternate between string and boxed float, following the same 7 + 2k and
            // 8 + 2k layout as the columns.
            case 7: return castVoice0;
            case 8: return castVoiceFrame0;
            case 9: return castVoice1;
            case 10: return castVoiceFrame1;
            case 11: return castVoice2;
            case 12: return castVoiceFrame2;
            case 13: return castVoice3;
            case 14: return castVoiceFrame3;
            // Case 15 returns extraAniTime as a boxed float, the last case before the repeating
            // blocks.
            case 15: return extraAniTime;
            // From here, case 16 + 7n + k returns offset k of block n. For example, index 100 = 16
            // + 7 × 12 gives projectileFrame12, and index 101 gives projectile12.
            case 16: return projectileFrame0;
            case 17: return projectile0;
            case 18: return projectileSound0;
            case 19: return finishFrame0;
            case 20: return finishFxPrefeb0;
            case 21: return finishSound0;
            case 22: return damagedFrame0;
            case 23: return projectileFrame1;
            case 24: return projectile1;
            case 25: return projectileSound1;
            case 26: return finishFrame1;
            case 27: return finishFxPrefeb1;
            case 28: return finishSound1;
            case 29: return damagedFrame1;
            case 30: return projectileFrame2;
            case 31: return projectile2;
            case 32: return projectileSound2;
            case 33: return finishFrame2;
            case 34: return finishFxPrefeb2;
            case 35: return finishSound2;
            case 36: return damagedFrame2;
            // Block 3 starts at case 37. Cases with offsets 0, 3 and 6 return boxed floats, and
            // the others return strings.
            case 37: return projectileFrame3;
            case 38: return projectile3;
            case 39: return projectileSound3;
            case 40: return finishFrame3;
            case 41: return finishFxPrefeb3;
            case 42: return finishSound3;
            case 43: return damagedFrame3;
            case 44: return projectileFrame4;
            case 45: return projectile4;
            case 46: return projectileSound4;
            case 47: return finishFrame4;
            case 48: return finishFxPrefeb4;
            case 49: return finishSound4;
            case 50: return damagedFrame4;
            case 51: return projectileFrame5;
            case 52: return projectile5;
            case 53: return projectileSound5;
            case 54: return finishFrame5;
            case 55: return finishFxPrefeb5;
            case 56: return finishSound5;
            case 57: return damagedFrame5;
            // Case 62 falls in block 6 because (62 − 16) / 7 = 6 with remainder 4, so it returns
            // that block's finish prefab.
            case 58: return projectileFrame6;
            case 59: return projectile6;
            case 60: return projectileSound6;
            case 61: return finishFrame6;
            case 62: return finishFxPrefeb6;
            case 63: return finishSound6;
            case 64: return damagedFrame6;
            case 65: return projectileFrame7;
            case 66: return projectile7;
            case 67: return projectileSound7;
            case 68: return finishFrame7;
            case 69: return finishFxPrefeb7;
            case 70: return finishSound7;
            case 71: return damagedFrame7;
            case 72: return projectileFrame8;
            case 73: return projectile8;
            case 74: return projectileSound8;
            case 75: return finishFrame8;
            case 76: return finishFxPrefeb8;
            case 77: return finishSound8;
            case 78: return damagedFrame8;
            // Block 9 starts at case 79. Case 85 = 79 + 6 returns its damaged frame.
            case 79: return projectileFrame9;
            case 80: return projectile9;
            case 81: return projectileSound9;
            case 82: return finishFrame9;
            case 83: return finishFxPrefeb9;
            case 84: return finishSound9;
            case 85: return damagedFrame9;
            case 86: return projectileFrame10;
            case 87: return projectile10;
            case 88: return projectileSound10;
            case 89: return finishFrame10;
            case 90: return finishFxPrefeb10;
            case 91: return finishSound10;
            case 92: return damagedFrame10;
            case 93: return projectileFrame11;
            case 94: return projectile11;
            case 95: return projectileSound11;
            case 96: return finishFrame11;
            case 97: return finishFxPrefeb11;
            case 98: return finishSound11;
            case 99: return damagedFrame11;
            // Block 12 starts at case 100, the same value as iProjectileFrame12.
            case 100: return projectileFrame12;
            case 101: return projectile12;
            case 102: return projectileSound12;
            case 103: return finishFrame12;
            case 104: return finishFxPrefeb12;
            case 105: return finishSound12;
            case 106: return damagedFrame12;
            case 107: return projectileFrame13;
            case 108: return projectile13;
            case 109: return projectileSound13;
            case 110: return finishFrame13;
            case 111: return finishFxPrefeb13;
            case 112: return finishSound13;
            case 113: return damagedFrame13;
            case 114: return projectileFrame14;
            case 115: return projectile14;
            case 116: return projectileSound14;
            case 117: return finishFrame14;
            case 118: return finishFxPrefeb14;
            case 119: return finishSound14;
            case 120: return damagedFrame14;
            // Block 15 starts at case 121. Case 124 returns its finish frame, at offset 3.
            case 121: return projectileFrame15;
            case 122: return projectile15;
            case 123: return projectileSound15;
            case 124: return finishFrame15;
            case 125: return finishFxPrefeb15;
            case 126: return finishSound15;
            case 127: return damagedFrame15;
            case 128: return projectileFrame16;
            case 129: return projectile16;
            case 130: return projectileSound16;
            case 131: return finishFrame16;
            case 132: return finishFxPrefeb16;
            case 133: return finishSound16;
            case 134: return damagedFrame16;
            case 135: return projectileFrame17;
            case 136: return projectile17;
            case 137: return projectileSound17;
            case 138: return finishFrame17;
            case 139: return finishFxPrefeb17;
            case 140: return finishSound17;
            case 141: return damagedFrame17;
            // Block 18 starts at case 142. Case 146 = 142 + 4 returns finishFxPrefeb18.
            case 142: return projectileFrame18;
            case 143: return projectile18;
            case 144: return projectileSound18;
            case 145: return finishFrame18;
            case 146: return finishFxPrefeb18;
            case 147: return finishSound18;
            case 148: return damagedFrame18;
            case 149: return projectileFrame19;
            case 150: return projectile19;
            case 151: return projectileSound19;
            case 152: return finishFrame19;
            case 153: return finishFxPrefeb19;
            case 154: return finishSound19;
            // Case 155 is the highest case. Any larger index, such as 156, skips the switch
            // entirely.
            case 155: return damagedFrame19;
        }
        // Reached for negative indices and for anything above 155. No exception is raised, so
        // callers that need to detect a bad index must check the range themselves.
        return null;
    }

    /// <summary>
    /// Writes all 156 properties of this instance onto other through its setters, replacing
    /// whatever other held rather than merging. A null string here therefore clears the value in
    /// other. A null other throws NullReferenceException at the first assignment. String values are
    /// shared references, which cannot link the two instances because .NET strings are immutable.
    /// </summary>
    public void CopyTo(SkillFxData other)
    {
        // Assignments follow column order. A property added to the class is carried across only if
        // a line is added here too; otherwise the target keeps its old value for it.
        other.creatureId = creatureId;
        other.creaturePrefeb = creaturePrefeb;
        other.skillNo = skillNo;
        other.skillId = skillId;
        other.hit01 = hit01;
        other.castFxPrefeb = castFxPrefeb;
        other.castSound = castSound;
        // The four voice slots copy text and frame together, so a copied slot stays paired as in
        // the source.
        other.castVoice0 = castVoice0;
        other.castVoiceFrame0 = castVoiceFrame0;
        other.castVoice1 = castVoice1;
        other.castVoiceFrame1 = castVoiceFrame1;
        other.castVoice2 = castVoice2;
        other.castVoiceFrame2 = castVoiceFrame2;
        other.castVoice3 = castVoice3;
        other.castVoiceFrame3 = castVoiceFrame3;
        // extraAniTime is copied before the blocks, matching its column 15 position.
        other.extraAniTime = extraAniTime;
        // Each block copies its seven properties in column order. From here to the end the pattern
        // repeats twenty times, with block n covering source columns 16 + 7n to 22 + 7n.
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
        // Block 5, columns 51 to 57 in the source row.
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
        // Block 10, columns 86 to 92.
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
        // Block 15, columns 121 to 127.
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
        // Block 19, columns 149 to 155, is the last one copied.
        other.projectileFrame19 = projectileFrame19;
        other.projectile19 = projectile19;
        other.projectileSound19 = projectileSound19;
        other.finishFrame19 = finishFrame19;
        other.finishFxPrefeb19 = finishFxPrefeb19;
        other.finishSound19 = finishSound19;
        // damagedFrame19 is the final assignment. After it, every property of other equals the
        // same property of this instance.
        other.damagedFrame19 = damagedFrame19;
    }

}
