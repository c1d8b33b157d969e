/*
 * Holds the client's view of the player's guild and member list, and lets the same fields show a
 * visited guild for a while. SetMyGuildInfo stores the own guild, builds member wrappers and keeps
 * both as the restore point. SetVisitGuildInfo and SetVisitGuildMemberInfo swap in a visited guild
 * marked Visitor, and RestoreGuildMyInfo puts the saved own guild back. SetGuildType recomputes
 * userType after each of these calls except SetVisitGuildMemberInfo. GuildCustomInfo and
 * GuildCustomMember copy server records and add client-only state such as visit type, cached
 * emblem parsing and creature data.
 */
using System;
using System.Collections.Generic;

public class GuildMyInfo
{
    /// <summary>
    /// The guild currently shown, either the own guild or a visited one, depending on the last
    /// call.
    /// </summary>
    public GuildCustomInfo guildInfo { get; private set; }
    /// <summary>
    /// Own guild kept for RestoreGuildMyInfo.
    /// </summary>
    private GuildCustomInfo restoreGuildInfo;
    /// <summary>
    /// Holds the same list object as guildMemberList at the time SetMyGuildInfo ran, not a copy.
    /// </summary>
    private List<GuildCustomMember> restoreGuildMemberList;
    private GuildCustomInfo cachingGuildInfo;
    /// <summary>
    /// Visited guild members; this list object is reused across visits and cleared before each
    /// refill.
    /// </summary>
    private List<GuildCustomMember> cachingGuildMemberList = new List<GuildCustomMember>();

    /// <summary>
    /// Copy of the own guild marked Visitor, rebuilt in SetMyGuildInfo.
    /// </summary>
    private GuildCustomInfo visitGuildMyInfo;

    private List<GuildCustomMember> _guildMemberList = new List<GuildCustomMember>();
    public List<GuildCustomMember> guildMemberList { get { return _guildMemberList; } set { _guildMemberList = value; } }

    private GuildUserType _userType;
    public GuildUserType userType { get { return _userType; } private set { _userType = value; } }


    /// <summary>
    /// Returns the player's member_type in the current list, or 255 when the list is null or holds
    /// no entry with the player's lord id.
    /// </summary>
    public int currentMemberType
    {
        get
        {
            if (guildMemberList == null)
                return 255;
            for (int i = 0; i < guildMemberList.Count; i++)
            {
                if (LordUserManager.instance.myLordData.lordID != guildMemberList[i].guild_lord_idx)
                    continue;
                return guildMemberList[i].member_type;
            }
            return 255;
        }
    }

    public long currentGuildIdx
    {
        get
        {
            if (guildInfo == null)
                return -1;
            return guildInfo.guild_idx;
        }
    }

    /// <summary>
    /// True only when the member count equals the maximum exactly.
    /// </summary>
    public bool IsFullGuildMember
    {
        get
        {
            if (guildInfo == null)
                return false;
            if (guildInfo.guild_max_count == guildInfo.guild_count)
                return true;
            return false;
        }
    }

    public string guildName
    {
        get
        {
            if (guildInfo == null)
                return string.Empty;
            return guildInfo.guild_name;
        }
    }

    /// <summary>
    /// Counts members flagged is_attendace in the current list, which during a visit is the visited
    /// guild's list.
    /// </summary>
    public int GetTodayAttendanceMember
    {
        get
        {
            if (guildMemberList == null)
                return 0;
            int count = 0;
            for (int i = 0; i < guildMemberList.Count; i++)
            {
                if (guildMemberList[i].is_attendace == true)
                    count++;
            }
            return count;
        }
    }

    public GuildStateType guildState
    {
        get
        {
            if (guildInfo == null)
                return GuildStateType.None;

            // Casts the raw guild_state value without a range check.
            return (GuildStateType)guildInfo.guild_state;
        }
    }


    /// <summary>
    /// A Visitor guild always gives VisitMember, whatever the members are. Otherwise the player's
    /// own entry decides: Master maps to Master and General to Member. Any other member type, no
    /// entry or a null list gives NoMember.
    /// </summary>
    private void SetGuildType(GuildCustomInfo info, List<GuildCustomMember> listmember)
    {
        if (info != null && info.visitType == GuildVisitType.Visitor)
        {
            _userType = GuildUserType.VisitMember;
            return;
        }

        if (listmember != null)
        {
            for (int i = 0; i < listmember.Count; i++)
            {
                if (LordUserManager.instance.myLordData.lordID != listmember[i].guild_lord_idx)
                    continue;
                if (listmember[i].member_type == (int)GuildMemberType.Master)
                {
                    _userType = GuildUserType.Master;
                    return;
                }
                else if (listmember[i].member_type == (int)GuildMemberType.General)
                {
                    _userType = GuildUserType.Member;
                    return;
                }
            }
        }

        _userType = GuildUserType.NoMember;
    }

    /// <summary>
    /// Replaces guildInfo and its restore copy only; members, userType and visitGuildMyInfo stay as
    /// they are. A null argument changes nothing.
    /// </summary>
    public void UpdateMyGuidInfo(GuildInfo guildmyInfo)
    {
        if (guildmyInfo != null)
        {
             guildInfo = new GuildCustomInfo(guildmyInfo, GuildVisitType.None);
             restoreGuildInfo = guildInfo;
        }
    }

    /// <summary>
    /// Entry point for the own guild: null info clears it, and a null list empties the current
    /// member list in place.
    /// </summary>
    public void SetMyGuildInfo(GuildInfo guildmyinfo, List<GuildMember> listfriend)
    {
        if (guildmyinfo == null)
            guildInfo = null;
        else
            guildInfo = new GuildCustomInfo(guildmyinfo, GuildVisitType.None);

        if (listfriend == null)
            guildMemberList.Clear();
        else
            SetCurrentGuildMember(guildMemberList, listfriend);

        // The restore point is taken after the members are rebuilt, so RestoreGuildMyInfo returns
        // to exactly this state.
        restoreGuildInfo = guildInfo;
        restoreGuildMemberList = guildMemberList;

        if (guildInfo == null)
            visitGuildMyInfo = null;
        else
            visitGuildMyInfo = new GuildCustomInfo((GuildInfo)guildInfo, GuildVisitType.Visitor);
        SetGuildType(guildInfo, guildMemberList);
    }


    /// <summary>
    /// Clears orglist and refills it with wrappers built from destlist, each with its creature data
    /// created. destlist is then cleared, so the caller's server list is empty on return.
    /// </summary>
    private void SetCurrentGuildMember(List<GuildCustomMember> orglist, List<GuildMember> destlist)
    {
        if (orglist != null)
            orglist.Clear();
        if (destlist == null)
            return;

        for (int i = 0; i < destlist.Count; i++)
        {
            GuildCustomMember member = new GuildCustomMember(destlist[i]);
            member.CreateCreatureData();
            orglist.Add(member);
        }
        destlist.Clear();
        destlist = null;
    }

    /// <summary>
    /// Replaces guildInfo but keeps restoreGuildInfo, so RestoreGuildMyInfo can go back. userType
    /// becomes VisitMember for non-null info; for null it is recomputed from the current members.
    /// </summary>
    public void SetVisitGuildInfo(GuildInfo guildmyinfo)
    {
        if (guildmyinfo != null)
            cachingGuildInfo = new GuildCustomInfo(guildmyinfo, GuildVisitType.Visitor);
        else
            cachingGuildInfo = null;
        guildInfo = cachingGuildInfo;
        SetGuildType(guildInfo, guildMemberList);
    }

    /// <summary>
    /// A null list keeps the members cached from the previous visit, and that list still becomes
    /// current.
    /// </summary>
    public void SetVisitGuildMemberInfo(List<GuildMember> listfriend)
    {
        if (listfriend != null)
            SetCurrentGuildMember(cachingGuildMemberList, listfriend);
        guildMemberList = cachingGuildMemberList;
    }

    /// <summary>
    /// Reverses the visit calls. Before any SetMyGuildInfo, both restore fields are null, so
    /// guildInfo and the member list become null.
    /// </summary>
    public void RestoreGuildMyInfo()
    {
        guildInfo = restoreGuildInfo;
        guildMemberList = restoreGuildMemberList;

        SetGuildType(guildInfo, guildMemberList);
    }

    /// <summary>
    /// Clears both lists in place, so they end up empty even when they are the same object;
    /// userType becomes NoMember.
    /// </summary>
    public void RemoveGuildInfo()
    {
        guildInfo = null;
        restoreGuildInfo = null;
        if (guildMemberList != null)
            guildMemberList.Clear();
        if (restoreGuildMemberList != null)
            restoreGuildMemberList.Clear();
        SetGuildType(guildInfo, guildMemberList);
    }

    /// <summary>
    /// The long overload matches lord ids and the int overload matches member_type; an int argument
    /// selects the member-type search.
    /// </summary>
    public int GetGuildMemberIndex(long lordidx)
    {
        if (guildMemberList == null)
            return -1;
        for (int i = 0; i < guildMemberList.Count; i++)
        {
            if (guildMemberList[i].guild_lord_idx != lordidx)
                continue;
            return i;

        }
        return -1;
    }

    public int GetGuildMemberIndex(int membertype)
    {
        if (guildMemberList == null)
            return -1;
        for (int i = 0; i < guildMemberList.Count; i++)
        {
            if (guildMemberList[i].member_type != membertype)
                continue;
            return i;
        }
        return -1;
    }

    /// <summary>
    /// Moves the member at findidx to the front and shifts the earlier entries down, so [A,B,C]
    /// with 2 gives [C,A,B]. findidx must be a valid index, such as a non-negative result of
    /// GetGuildMemberIndex.
    /// </summary>
    public void SetFirstGuildMember(int findidx)
    {
        GuildCustomMember change = guildMemberList[findidx];
        guildMemberList.RemoveAt(findidx);
        guildMemberList.Insert(0, change);
    }

    /// <summary>
    /// Expects guildMemberList to be non-null; returns null when no member has the lord id.
    /// </summary>
    public GuildCustomMember GetGuildMemberLordIndex(long lordidx)
    {
        for (int i = 0; i < guildMemberList.Count; i++)
        {
            if (guildMemberList[i].guild_lord_idx != lordidx)
                continue;
            return guildMemberList[i];

        }
        return null;
    }
}

public class GuildCustomInfo : GuildInfo
{
    public GuildVisitType visitType;
    public bool IsJoinRequest;

    public GuildCustomInfo()
    {
    }

    /// <summary>
    /// Copies the listed server fields one by one; fields not assigned here keep their defaults.
    /// </summary>
    public GuildCustomInfo(GuildInfo info, GuildVisitType type)
    {
        guild_notice = info.guild_notice;
        guild_state = info.guild_state;
        reg_date = info.reg_date;
        guild_idx = info.guild_idx;
        guild_name = info.guild_name;

        guild_count = info.guild_count;
        guild_max_count = info.guild_max_count;
        guild_intro = info.guild_intro;
        guild_emblem_panel = info.guild_emblem_panel;
        guild_emblem_logo = info.guild_emblem_logo;
        guild_master_name = info.guild_master_name;
        guild_master_lord_idx = info.guild_master_lord_idx;

        visitType = type;
    }

    /// <summary>
    /// Builds a partial record by array position: 1 is the id, 2 the name, 3 the master name, 4 the
    /// state and 6 the master lord id. Positions 0, 5 and anything past 6 are ignored. A
    /// non-numeric value at 1, 4 or 6 makes Parse throw a FormatException.
    /// </summary>
    public GuildCustomInfo(string[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            switch (i)
            {
                case 1: guild_idx = long.Parse(data[i]); break;
                case 2: guild_name = data[i]; break;
                case 3: guild_master_name = data[i]; break;
                case 4: guild_state = int.Parse(data[i]); break;
                case 5: break;
                case 6: guild_master_lord_idx = long.Parse(data[6]); break;
            }
        }
    }

    /// <summary>
    /// Emblem pair from the last parse; markdata starts null, so the first ParsingGuildMarkData
    /// call always parses.
    /// </summary>
    private int oldpanel = Int32.MaxValue;
    private int oldedge = Int32.MaxValue;
    private string[] markdata;

    /// <summary>
    /// True only when Global.IsInvalidValue rejects both the emblem panel and the logo.
    /// </summary>
    public bool IsEnableChangeMarkNoCash()
    {
        if (Global.IsInvalidValue(guild_emblem_panel) == true
            && Global.IsInvalidValue(guild_emblem_logo) == true)
            return true;
        return false;
    }

    /// <summary>
    /// Returns the cached parse while panel and logo match the last parsed pair; otherwise it
    /// parses again through GameRule and records the new pair.
    /// </summary>
    public string[] ParsingGuildMarkData()
    {
        bool isChange = IsChangeMarkData(guild_emblem_panel, guild_emblem_logo);

        if (markdata != null
            && isChange == false)
            return markdata;

        oldpanel = guild_emblem_panel;
        oldedge = guild_emblem_logo;
        markdata = GameRule.instance.ParsingGuildMark(guild_emblem_panel, guild_emblem_logo);
        return markdata;

    }

    private bool IsChangeMarkData(int panel, int edge)
    {

        if (oldpanel != panel
                || oldedge != edge)
        {
            return true;
        }

        return false;
    }
}

public class GuildCustomMember : GuildMember
{
    public bool IsInvited;
    public bool IsAlreadyAddFriend;

    private InventoryCreatureData _creatureData;
    public InventoryCreatureData creatureData { get { return _creatureData; } }

    private InventoryCreatureData _guildMercenaryCreatureData;
    public InventoryCreatureData guildMercenaryCreatureData { get { return _guildMercenaryCreatureData; } }

    public GuildCustomMember(GuildMember member)
    {
        guild_lord_idx = member.guild_lord_idx;
        guild_member_nick = member.guild_member_nick;
        lord_level = member.lord_level;
        line = member.line;

        reg_date = member.reg_date;
        last_play_date = member.last_play_date;
        hired_soldier = member.hired_soldier;
        hired_guild_soldier = member.hired_guild_soldier;
        member_type = member.member_type;
        is_attendace = member.is_attendace;
    }


    /// <summary>
    /// Builds a member from a friend record: member_type is 0, while reg_date, hired_guild_soldier
    /// and is_attendace keep their defaults.
    /// </summary>
    public GuildCustomMember(LordFriend member)
    {
        guild_lord_idx = member.friend_idx;
        guild_member_nick = member.friend_nick;
        lord_level = member.lord_level;
        line = member.line;
        last_play_date = member.last_play_date;
        hired_soldier = member.hired_soldier;
        member_type = 0;
    }

    public GuildCustomMember()
    {
    }


    /// <summary>
    /// Neither constructor calls this, so creatureData stays null until it runs; a null soldier
    /// leaves its creature data unchanged.
    /// </summary>
    public void CreateCreatureData()
    {
        if (hired_soldier != null)
            _creatureData = new InventoryCreatureData(this.hired_soldier, LordType.Lord);

        if (hired_guild_soldier != null)
            _guildMercenaryCreatureData = new InventoryCreatureData(this.hired_guild_soldier, LordType.Lord);
    }

    /// <summary>
    /// Converts back to a friend record with list_idx set to -1; guild-only fields are not carried
    /// over.
    /// </summary>
    public LordFriend ChangeDataLordFirend()
    {
        LordFriend result = new LordFriend()
        {
            list_idx = -1,
            friend_idx = guild_lord_idx,
            friend_nick = guild_member_nick,
            lord_level = lord_level,
            line = line,
            last_play_date = last_play_date,
            hired_soldier = hired_soldier
        };
        return result;
    }


}



public class GuildReserveEventData
{
    public string guildname;
    public string guildmasternickname;
    public string targetname;

    public GuildReserveType reservType;
}
