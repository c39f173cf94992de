// Functions.ValidateCustomPropertiesForSearch: the advanced-search check of entered values against each
// characteristic's data type and width (no database).
using System.Data;
using System.IO;
using CustomProperties;
using Xunit;

public class FunctionsTests
{
    /// <summary>
    /// Columns added without a type default to string, so every cell, the enum and the sizes
    /// included, is stored as text, as the check expects to read it.
    /// </summary>
    static DataSet Values(params object[][] aRows)
    {
        DataTable oDt = new DataTable();
        foreach (string sCol in new[] { "CHAR_NAME", "DATA_TYPE", "FIELD_SIZE", "DECIMAL_SIZE", "LOV_TYPE", "CHAR_VALUE" }) oDt.Columns.Add(sCol);
        foreach (object[] aRow in aRows) oDt.Rows.Add(aRow);
        DataSet oDs = new DataSet();
        oDs.Tables.Add(oDt);
        return oDs;
    }

    static int Validate(DataSet oDs, out string sErr)
    {
        Shared.Tools oTools = new Shared.Tools("admin", "", Path.Combine(Path.GetTempPath(), "customprops-tests"));
        sErr = "";
        // Each call builds a fresh Tools and Functions, so no state carries over between
        // validations; the call returns 1 when all rows pass and -1 with the reason in sErr
        // otherwise.
        return new Functions(ref oTools).ValidateCustomPropertiesForSearch(ref oDs, ref sErr);
    }

    [Fact]
    public void SearchValuesAreCheckedAgainstTypeAndWidth()
    {
        // All four rows fit: text within 10 characters, a whole number, 123.45 within FIELD_SIZE 5
        // and DECIMAL_SIZE 2, and a date in year/month/day form. One failing row would turn the 1
        // into -1.
        Assert.Equal(1, Validate(Values(
            new object[] { "Colour", DataType.Text, 10, 0, 0, "Red" },
            new object[] { "Count", DataType.Number, 5, 0, 0, "42" },
            new object[] { "Weight", DataType.Decimal, 5, 2, 0, "123.45" },
            new object[] { "Due", DataType.Date, 10, 0, 0, "2026/12/13" }), out string sErr));

        Assert.Equal(-1, Validate(Values(new object[] { "Count", DataType.Number, 5, 0, 0, "many" }), out sErr));
        Assert.Contains("'Count' should be a numeric field", sErr);

        // "Purple" has 6 characters against a FIELD_SIZE of 3, and the message quotes that limit.
        Assert.Equal(-1, Validate(Values(new object[] { "Colour", DataType.Text, 3, 0, 0, "Purple" }), out sErr));
        Assert.Contains("Maximum allowed length for property 'Colour' is: 3", sErr);
    }
}
