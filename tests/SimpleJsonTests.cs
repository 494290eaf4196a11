/*
 * Checks the SimpleJSON parser on mixed input, the behaviour of missing keys, and that printed
 * trees are valid JSON. System.Text.Json serves as an independent validity check.
 */
using System.Text.Json;
using SimpleJSON;
using Xunit;

public class SimpleJsonTests
{
	/// <summary>
	/// The input mixes CRLF, tab and LF whitespace, string escapes, an exponent number, true, null
	/// and nested empty containers.
	/// </summary>
	const string Records = "{ \"RECORDS\": [\r\n\t{\"id\": 6, \"type\": \"paid-dlc\", \"price\": 0.99, \"active\": \"1\", \"product_id\": \"chapter_6\"},\n"
		+ "\t{\"id\":-2,\"theme\":\"a\\\"b\\\\c\\n\\u00e9\\/\\t\",\"price\":1e2,\"ok\":true,\"none\":null,\"list\":[1,[],{}]} ] }";

	[Fact]
	public void RecordsParseIntoNumbersAndStrings()
	{
		JSONArray records = JSON.Parse(Records)["RECORDS"].AsArray;
		Assert.Equal(2, records.Count);
		JSONNode r = records[0].AsObject;
		Assert.Equal(6, r["id"].AsInt);
		Assert.Equal("paid-dlc", r["type"].Value);
		Assert.Equal(0.99f, r["price"].AsFloat);
		// The value is the string "1", yet AsInt still reads it as 1.
		Assert.Equal(1, r["active"].AsInt);
		Assert.Equal("chapter_6", (string)r["product_id"]);
		r = records[1];
		Assert.Equal(-2, r["id"].AsInt);
		Assert.Equal("a\"b\\c\n\u00e9/\t", r["theme"].Value);
		Assert.Equal(100f, r["price"].AsFloat);
		Assert.True(r["ok"].AsBool);
		Assert.Equal(3, r["list"].Count);
		Assert.Equal(0, r["list"][1].Count);
		Assert.NotNull(r["list"][2].AsObject);
		Assert.Null(JSON.Parse(" "));
	}

	[Fact]
	public void MissingKeyIsEmptyEqualsNullAndAssigningAddsIt()
	{
		JSONNode r = JSON.Parse("{\"id\": 1}");
		// A missing key yields a node that reads as empty, 0 and false and compares equal to null,
		// but Count stays 1 until a value is assigned.
		JSONNode missing = r["theme"];
		Assert.Equal("", missing.Value);
		Assert.Equal(0, missing.AsInt);
		Assert.False(missing.AsBool);
		Assert.True(missing == null);
		Assert.False(r["id"] == null);
		Assert.Null(r["RECORDS"].AsArray);
		Assert.Equal(1, r.Count);

		missing.Value = "vega";
		r["a"]["b"].AsInt = 5;
		r["list"].Add(new JSONData(true));
		// Three assignments add theme, a and list, so the count goes from 1 to 4.
		Assert.Equal(4, r.Count);
		Assert.Equal("vega", r["theme"].Value);
		Assert.Equal(5, r["a"]["b"].AsInt);
		Assert.True(r["list"][0].AsBool);
	}

	[Fact]
	public void ReportTreePrintsValidJsonThatParsesBack()
	{
		JSONClass json = new JSONClass() {
			{ "deviceName", new JSONData("Tab \"A\"\t\\\u0001\n") },
			{ "maxLifes", new JSONData(5) },
			{ "price", new JSONData(0.5f) },
			{ "time", new JSONData(1700000000.25) },
			{ "premium", new JSONData(false) },
			{ "progressData", new JSONClass() { { "levels", new JSONArray() { new JSONData(3), new JSONData("x"), new JSONClass() } } } },
		};
		string text = json.ToString();
		Assert.Contains("\"maxLifes\":5", text);
		Assert.Contains("\"premium\":false", text);
		// JsonDocument.Parse throws on invalid text. Each print form must also reparse to the same
		// compact text.
		foreach (string printed in new[] { text, json.ToString(""), json.ToJSON(0) })
		{
			JsonDocument.Parse(printed).Dispose();
			Assert.Equal(text, JSON.Parse(printed).ToString());
		}

		JSONNode back = JSON.Parse(text);
		Assert.Equal("Tab \"A\"\t\\\u0001\n", back["deviceName"].Value);
		Assert.Equal(5, back["maxLifes"].AsInt);
		Assert.Equal(0.5f, back["price"].AsFloat);
		// 1700000000.25 must come back exactly, which needs double rather than float precision.
		Assert.Equal(1700000000.25, back["time"].AsDouble);
		Assert.False(back["premium"].AsBool);
		Assert.Equal("x", back["progressData"]["levels"][1].Value);
	}
}
