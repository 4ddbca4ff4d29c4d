using Xunit;

[Collection("PlayerPrefs")]
public class TableTests
{
    [Fact]
    public void InitDataReadsItsRowsFromTheShippedTable()
    {
        for (int id = 1; id <= 22; id++)
            Assert.True(StaticInit_data.Instance().HasData(id), "Init_data row " + id);

        InitData data = new InitData();
        Assert.Equal(5000, data.initGold);
        Assert.Equal(100, data.initDiamond);
        Assert.Equal(400101, data.initSkill_1);
        Assert.Equal(100002, data.initGeneral[0]);
        Assert.Equal(650001, data.initEquipment[0]);
        Assert.Equal(650006, data.initEquipment[5]);
        Assert.Equal(510001, data.EquipmentStoneID);
        Assert.Equal(10, data.EquipmentStoneNum);
        // ids the start data names exist in their own tables
        Assert.True(StaticHero.Instance().HasData(data.initGeneral[0]));
        Assert.True(StaticEquipment.Instance().HasData(data.initEquipment[5]));
        Assert.True(StaticMaterial.Instance().HasData(data.EquipmentStoneID));
    }

    [Fact]
    public void MissingRowOrColumnGivesMinusOne()
    {
        StaticInit_data table = StaticInit_data.Instance();
        Assert.Equal(-1, table.getInt(999, "data"));
        Assert.Equal(-1, table.getInt(1, "no_such_column"));
        Assert.Equal("-1", table.getStr(999, "data"));
        Assert.Equal(-1f, table.getFloat(1, "no_such_column"));
        Assert.False(table.hasKey("no_such_column"));
    }

    [Fact]
    public void AllIdKeepsTableOrder()
    {
        csvDataParent data = new csvDataParent();
        data.ParseData("{\"30\":{\"price\":5,\"set\":{\"7\":100}},\"10\":{\"price\":2.5},\"20\":{\"name\":\"x\"}}");
        Assert.Equal(new[] { 30, 10, 20 }, data.allID);
        Assert.Equal(3, data.num());
        string[,] rows = data.getDataArray();
        Assert.Equal("10", rows[data.getIdxByTemplateID(10), 0]);
        Assert.Equal("x", rows[2, data.getTypeNum("name")]);
        Assert.Equal(2.5f, data.getFloat(10, "price"));
        // nested cells stay JSON text that the callers parse again
        Assert.Equal(100, LitJson.JSON.Parse(data.getStr(30, "set"))["7"].AsInt);
    }
}
