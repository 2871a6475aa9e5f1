/*
 * Round-trips the game's messages through their wire bytes: each test builds messages, writes them
 * with ToByteArray, reads them back into a fresh packet that PacketDistributed.CreatePacket makes
 * for the MessageID, and compares field by field. NewPayoff and NewLoginRet build values chosen
 * for edge cases and are reused by several tests, with no state shared between tests. Beyond plain
 * round trips, the tests feed in unknown fields of every wire type, a cut-short buffer, lower-case
 * added fields, and messages changed after their size was first computed.
 */
using System.Linq;
using com.elvitix.mo.message;
using Google.ProtocolBuffers;
using Xunit;

public class MessagesTests
{
    static CSCopyPayoff NewPayoff()
    {
        // The cast checks that the factory returns this class for MessageID.CSCopyPayoff, the same
        // path the reading side takes.
        var payoff = (CSCopyPayoff)PacketDistributed.CreatePacket(MessageID.CSCopyPayoff);
        payoff.Copyid = 10203;
        payoff.Result = 1;
        // -5 checks that a negative value comes back signed, and 300000 that a value needing
        // several varint bytes comes back whole.
        foreach (var (name, value) in new[] { ("kill", 37), ("hurt", -5), ("star", 300000) })
        {
            var data = new SDataStruct();
            data.SetDataName(name);
            data.SetValue(value);
            payoff.AddSData(data);
        }
        payoff.Sdamageinfo = 987654;
        // Zero is set on purpose: the round-trip test expects HasSdamagerxceivedinfo to stay true,
        // so a field set to its default must still be written.
        payoff.Sdamagerxceivedinfo = 0;
        payoff.Totalframe = 1800;
        payoff.Ladderinfo.AddDiedHeros(3);
        // 150 is above 127, so as a varint it takes two bytes where 3 takes one.
        payoff.Ladderinfo.AddDiedHeros(150);
        payoff.Ladderinfo.Time = 42;
        payoff.Spacetime = 7;
        return payoff;
    }

    static SCLoginRet NewLoginRet()
    {
        var ret = (SCLoginRet)PacketDistributed.CreatePacket(MessageID.SCLoginRet);
        ret.Id = "player-1";
        ret.RetCode = -2;
        var region = new PlayerRegionInfo();
        region.RegionID = 3;
        region.PlayerLv = 58;
        // The accented text checks that strings survive as multi-byte UTF-8.
        region.Avatar = "héros_01";
        ret.AddRegionInfo(region);
        ret.VersionInfo = "1.0.3";
        // An empty but set RetMsg must come back marked present, since AssertLoginRetEqual asserts
        // HasRetMsg.
        ret.RetMsg = "";
        ret.Token = "abc";
        return ret;
    }

    static void AssertLoginRetEqual(SCLoginRet expected, SCLoginRet actual)
    {
        Assert.Equal(expected.Id, actual.Id);
        Assert.Equal(expected.RetCode, actual.RetCode);
        Assert.Equal(expected.RegionInfoCount, actual.RegionInfoCount);
        // Only the first region is compared because the builder adds exactly one, and the count
        // check above catches any extra.
        var a = expected.GetRegionInfo(0);
        var b = actual.GetRegionInfo(0);
        Assert.Equal((a.RegionID, a.PlayerLv, a.Avatar), (b.RegionID, b.PlayerLv, b.Avatar));
        Assert.Equal(expected.VersionInfo, actual.VersionInfo);
        Assert.True(actual.HasRetMsg);
        Assert.Equal(expected.RetMsg, actual.RetMsg);
        Assert.Equal(expected.Token, actual.Token);
    }

    [Fact]
    public void CopyPayoffRequestGoesToBytesAndBackWithEveryField()
    {
        var sent = NewPayoff();
        byte[] bytes = sent.ToByteArray();

        var got = (CSCopyPayoff)PacketDistributed.CreatePacket(MessageID.CSCopyPayoff).ParseFrom(bytes);

        Assert.Equal(MessageID.CSCopyPayoff, got.getMessageID());
        Assert.Equal((10203, 1, 987654, 0, 1800, 7), (got.Copyid, got.Result, got.Sdamageinfo, got.Sdamagerxceivedinfo, got.Totalframe, got.Spacetime));
        Assert.True(got.HasSdamagerxceivedinfo);
        Assert.Equal(new[] { ("kill", 37), ("hurt", -5), ("star", 300000) },
                     got.SdateinfoList.Select(d => (d.DataName, d.Value)).ToArray());
        Assert.Equal(new[] { 3, 150 }, got.Ladderinfo.DiedHerosList.ToArray());
        Assert.Equal(42, got.Ladderinfo.Time);
        // Writing the parsed message again must give identical bytes, so the encoding does not
        // depend on whether a message was built or parsed.
        Assert.Equal(bytes, got.ToByteArray());
    }

    [Fact]
    public void LoginReplyGoesToBytesAndBackWithEveryField()
    {
        var sent = NewLoginRet();

        var got = (SCLoginRet)PacketDistributed.CreatePacket(MessageID.SCLoginRet).ParseFrom(sent.ToByteArray());

        AssertLoginRetEqual(sent, got);
    }

    [Fact]
    public void FieldsTheReaderDoesNotKnowAreSkipped()
    {
        var sent = NewLoginRet();
        byte[] known = sent.ToByteArray();
        // Fields 10 to 14, which SCLoginRet doesn't have, one of each wire type, before and after the known ones.
        byte[] varint = { 10 << 3 | 0, 0xAC, 0x02 };
        // Each tag byte is the field number shifted left three, ORed with the wire type (1 here:
        // eight fixed bytes follow).
        byte[] fixed64 = { 11 << 3 | 1, 1, 2, 3, 4, 5, 6, 7, 8 };
        byte[] nested = NewPayoff().ToByteArray();
        // The length goes in one byte, which is a valid varint only while the nested payoff stays
        // under 128 bytes.
        byte[] delimited = new byte[] { 12 << 3 | 2, (byte)nested.Length }.Concat(nested).ToArray();
        // The group opens with wire type 3, holds field 1 set to 5, and closes with wire type 4 on
        // field 13, so the reader must skip up to that end tag.
        byte[] group = { 13 << 3 | 3, 1 << 3 | 0, 5, 13 << 3 | 4 };
        byte[] fixed32 = { 14 << 3 | 5, 9, 9, 9, 9 };
        // Unknown fields sit both before and after the known bytes, so skipping must resume
        // correctly in either place.
        byte[] bytes = varint.Concat(fixed64).Concat(delimited).Concat(known).Concat(group).Concat(fixed32).ToArray();

        var got = (SCLoginRet)PacketDistributed.CreatePacket(MessageID.SCLoginRet).ParseFrom(bytes);

        AssertLoginRetEqual(sent, got);
        // Writing the message out again gives only the known bytes, so unknown fields are dropped
        // on parse, not kept.
        Assert.Equal(known, got.ToByteArray());
    }

    [Fact]
    public void TruncatedInputIsRefused()
    {
        byte[] bytes = NewPayoff().ToByteArray();

        var packet = PacketDistributed.CreatePacket(MessageID.CSCopyPayoff);

        // Three bytes off the end leave the buffer ending inside a field, which must raise
        // InvalidProtocolBufferException instead of yielding a partial message.
        Assert.Throws<InvalidProtocolBufferException>(() => packet.ParseFrom(bytes.Take(bytes.Length - 3).ToArray()));
    }

    [Fact]
    public void FieldsAddedForTheHandlersGoToBytesAndBack()
    {
        var member = new MemberInfo();
        member.Pid = 7;
        member.gangId = 301;
        // The value is past the int range, so donateTime must travel as a 64-bit field.
        member.donateTime = 1700000000123L;
        var info = new SCGangBattleInfo();
        info.Fight = 5;
        info.Canhit = info.Hitted = info.Contribution = info.Rank = info.GangContri = 1;
        info.leftGangWinTimes = 3;
        info.iBattleNum = 2;

        var gotMember = (MemberInfo)PacketDistributed.CreatePacket(MessageID.MemberInfo).ParseFrom(member.ToByteArray());
        var gotInfo = (SCGangBattleInfo)PacketDistributed.CreatePacket(MessageID.SCGangBattleInfo).ParseFrom(info.ToByteArray());

        // hasGangId is true because gangId was set, while hasRealMember stays false, never having
        // been set.
        Assert.Equal(new object[] { 7, true, 301, 1700000000123L, false }, new object[] { gotMember.Pid, gotMember.hasGangId, gotMember.gangId, gotMember.donateTime, gotMember.hasRealMember });
        Assert.Equal(new[] { 5, 3, 2, 0 }, new[] { gotInfo.Fight, gotInfo.leftGangWinTimes, gotInfo.iBattleNum, gotInfo.rightGangWinTimes });

        // A size asked for again (as a message holding this one asks before writing it) counts the
        // added fields too.
        foreach (PacketDistributed added in new PacketDistributed[] { new CSGetOrders { type = 2 }, new OrderForm { thirdOrderId = "t-9" }, new ProductInfo { description = 240586 } })
        {
            added.SerializedSize();
            Assert.Equal(added.ToByteArray().Length, added.SerializedSize());
        }
    }

    [Fact]
    public void AMessageChangedAfterItWasSizedGoesOutWithItsNewSize()
    {
        // A friend sent once, then renamed and sent again inside the friends' list.
        var friend = new FriendInfo { PlayerId = 7, Name = "Al", FightValue = 1200 };
        // This first write sizes the friend, and the longer name and new vip then change that
        // size; the list must prefix the friend with the new length or the parse below would
        // misread it.
        friend.ToByteArray();
        friend.Name = "Alexandra";
        friend.vip = 3;
        var list = new SCGetFriendsRet();
        list.AddFriendInfo(friend);

        var got = ((SCGetFriendsRet)PacketDistributed.CreatePacket(MessageID.SCGetFriendsRet).ParseFrom(list.ToByteArray())).GetFriendInfo(0);

        Assert.Equal((7, "Alexandra", 1200, 3), (got.PlayerId, got.Name, got.FightValue, got.vip));

        // An activity group sent, changed by a setter, sent again, then changed by the server's
        // update merged into it and sent once more.
        var group = new OperateActGroup { Activity_group_id = 5, Group_title = "Spring" };
        group.ToByteArray();
        group.Open_time = 1700000000123L;
        var sentGroup = (OperateActGroup)PacketDistributed.CreatePacket(MessageID.OperateActGroup).ParseFrom(group.ToByteArray());
        // ParseFrom on an existing message merges into it: the hint is added while the other
        // fields keep their values, as the last assertion shows.
        group.ParseFrom(new OperateActGroup { hint = "Come back tomorrow" }.ToByteArray());
        var mergedGroup = (OperateActGroup)PacketDistributed.CreatePacket(MessageID.OperateActGroup).ParseFrom(group.ToByteArray());

        Assert.Equal((5, "Spring", 1700000000123L), (sentGroup.Activity_group_id, sentGroup.Group_title, sentGroup.Open_time));
        Assert.Equal((5, "Spring", 1700000000123L, "Come back tomorrow"), (mergedGroup.Activity_group_id, mergedGroup.Group_title, mergedGroup.Open_time, mergedGroup.hint));
    }
}
