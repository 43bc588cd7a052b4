/*
 * Covers the game's resource readers after EngineHost.Reset: Csv's row cursor, the checkpoint,
 * start-point and prop-point readers under a comma-decimal culture, and StringEx's wide-character
 * byte helpers. Unreadable or missing resources are expected to give CanRead false or a null array
 * rather than throw.
 */
using System.Globalization;
using CGameEncode;
using UnityEngine;
using Xunit;

public class ReaderTests
{
	[Fact]
	public void CsvReadsEachColumnTypeRowByRowWithDefaults()
	{
		EngineHost.Reset();
		Csv csv = new Csv("test/table.csv");
		Assert.True(csv.CanRead());
		// Fields are read left to right from a cursor that only NextLine moves to the next row.
		Assert.Equal(7, csv.ReadInt());
		Assert.Equal(2.5f, csv.ReadFloat());
		Assert.Equal("Harbor", csv.ReadString());
		Assert.Equal(new Vector2(3, 4), csv.ReadVector2());
		csv.NextLine();
		Assert.Equal(8, csv.ReadInt());
		// On this row, ReadFloat(1) is expected to give back its argument, both here and two
		// fields later.
		Assert.Equal(1f, csv.ReadFloat(1));
		Assert.Equal("x", csv.ReadString());
		Assert.Equal(1f, csv.ReadFloat(1));
		csv.NextLine();
		// Once the cursor is past the last row, CanRead is false.
		Assert.False(csv.CanRead());
		Assert.False(new Csv("test/none").CanRead());
	}

	[Fact]
	public void CheckPointsAndStartPointsOfATrack()
	{
		EngineHost.Reset();
		CheckPoint[] points = new CheckPointReader().Load("config/checkpoints/Track1");
		Assert.True(points.Length > 3);
		Assert.Equal(0, new CheckPointReader().LoadFinalCheckPointFromResource("config/checkpoints/Track1"));
		Assert.True(new StartPointReader().Load("config/startpoints/Track1").Length >= 6);
		Assert.Null(new CheckPointReader().Load("config/checkpoints/None"));
	}

	[Fact]
	public void TrackPointsReadTheSameUnderACommaDecimalCulture()
	{
		EngineHost.Reset();
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma. The track readers must still read the expected
		// dot-decimal values, and the culture is restored in finally.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			CheckPoint point = new CheckPointReader().Load("config/checkpoints/Track1")[5];
			Assert.Equal(new Vector3(3.806f, 0, 119.1342f), point.mPoint);
			Assert.Equal(0.1951f, point.mRotation.y);
			SceneObjectPoint prop = new SceneObjectPointReader().Load("config/proppoints/Track1")[1];
			Assert.Equal(new Vector3(116.194f, 0, 119.1342f), prop.mPoint);
			Assert.Equal(0.9808f, prop.mRotation.y);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void UnicodeFieldsReadBackWithoutPaddingAndLimitDropsAnOverflowingWideCharacter()
	{
		byte[] name = new byte[34];
		StringEx.ToUnicodeByte("Racer", name);
		Assert.Equal("Racer", StringEx.FromUnicodeByte(name));
		// A limit of 2 keeps "a" but drops the wide character after it, rather than cutting it in
		// half.
		Assert.Equal("a", StringEx.LimitString("a中", 2));
	}
}
