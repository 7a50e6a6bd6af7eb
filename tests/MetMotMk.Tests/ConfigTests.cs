/*
 * Tests Option.Config and Option.Version. They check that values saved to an ini file read back
 * unchanged, and that a missing file or unreadable values leave the defaults. They also check how
 * the monthly check date is moved on.
 */
using System;
using System.IO;
using Xunit;

namespace MetMotMk.Tests
{
	public class ConfigTests
	{
		[Fact]
		public void WhatSaveWritesOpenReadsBack()
		{
			var config = new Option.Config();
			config.Path.MIDI = "/tmp/midi";
			config.Path.ExplicitPath = true;
			config.Path.MMD_Pose = "/tmp/pose";
			config.Edit.Grid = 4;
			config.Edit.OnGrid = true;
			config.Edit.ModelName = "ミク";
			config.Edit.DnDScrollWait = 1.5;
			// Set without alpha; the value read back is compared as fully opaque.
			config.Color.GetPatternColor(Patterns.Type.Lip).ForeColor = System.Drawing.Color.FromArgb(0x12, 0x34, 0x56);
			config.Window.Size = Option.WindowStates.Type.Fixed;
			config.Window.Width = 900;
			config.Window.Height = 700;
			config.Window.MDIChildMaximized = true;
			config.Version.Frequency = Option.VersionCheck.Frequency.EVERY_WEEK;
			config.Version.NextDayOfWeek = DayOfWeek.Saturday;
			config.Version.LastCheckDate = new DateTime(2026, 12, 1, 10, 20, 30);
			config.Version.ProxySetting = Option.Proxy.Settings.MANUAL;
			config.Version.ProxyHost = "127.0.0.1";
			config.Version.ProxyPort = 8081;
			// Save and Open share a temporary file, so the test checks only what survives a round
			// trip.
			string file = Path.GetTempFileName();
			config.Save(file);

			var read = new Option.Config();
			read.Open(file);

			Assert.Equal(new object[] { "/tmp/midi", true, "/tmp/pose" }, new object[] { read.Path.MIDI, read.Path.ExplicitPath, read.Path.MMD_Pose });
			Assert.Equal(new object[] { 4, true, "ミク", 1.5 }, new object[] { read.Edit.Grid, read.Edit.OnGrid, read.Edit.ModelName, read.Edit.DnDScrollWait });
			Assert.Equal(System.Drawing.Color.FromArgb(255, 0x12, 0x34, 0x56), read.Color.GetPatternColor(Patterns.Type.Lip).ForeColor);
			Assert.Equal(new object[] { Option.WindowStates.Type.Fixed, 900, 700, true }, new object[] { read.Window.Size, read.Window.Width, read.Window.Height, read.Window.MDIChildMaximized });
			Assert.Equal(Option.VersionCheck.Frequency.EVERY_WEEK, read.Version.Frequency);
			Assert.Equal(DayOfWeek.Saturday, read.Version.NextDayOfWeek);
			Assert.Equal(new DateTime(2026, 12, 1, 10, 20, 30), read.Version.LastCheckDate);
			Assert.Equal(new object[] { Option.Proxy.Settings.MANUAL, "127.0.0.1", 8081 }, new object[] { read.Version.ProxySetting, read.Version.ProxyHost, read.Version.ProxyPort });
		}

		[Fact]
		public void TheMonthlyCheckDayStillToComeThisMonthIsNotSkipped()
		{
			// The stored next check date's day is put on the other side of the chosen 15th from
			// today's day, so that only today's day decides the month.
			DateTime today = DateTime.Today;
			bool toCome = today.Day < 15;
			var version = new Option.Version { Frequency = Option.VersionCheck.Frequency.EVERY_MONTH, NextDay = 15 };
			version.NextCheckDate = new DateTime(today.Year, today.Month, toCome ? 16 : 14);
			version.UpdateNextCheckDate();

			// When the 15th is still ahead this month, the date is this month's 15th; from the
			// 15th on, it is next month's. For example, on the 20th a stored 14th becomes the 15th
			// of next month.
			DateTime month = toCome ? today : today.AddMonths(1);
			Assert.Equal(new DateTime(month.Year, month.Month, 15), version.NextCheckDate);
		}

		[Fact]
		public void AMissingFileLeavesTheDefaults()
		{
			var config = new Option.Config();
			// Names a file in a freshly named folder that doesn't exist.
			config.Open(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "MetMotMk.ini"));

			// Without a file the check frequency is EVERY_TIME, not the enum's first value.
			Assert.Equal(Option.VersionCheck.Frequency.EVERY_TIME, config.Version.Frequency);
			Assert.Equal(2, config.Edit.Grid);
			Assert.Equal("新規1", config.Edit.ModelName);
		}

		[Fact]
		public void AValueThatCannotBeReadLeavesItsDefault()
		{
			string file = Path.GetTempFileName();
			// Each bad value sits next to readable ones: GRID and POSE_FORE can't be parsed, while
			// ON_GRID and FREQUENCY can.
			File.WriteAllText(file, "[EDIT]\nGRID=many\nON_GRID=True\n[COLOR]\nPOSE_FORE=red\n[VERSION]\nFREQUENCY=0\nLAST_CHECK=yesterday\n", System.Text.Encoding.GetEncoding("Shift_JIS"));
			var config = new Option.Config();
			config.Open(file);

			Assert.Equal(2, config.Edit.Grid);
			// A bad GRID before it doesn't stop ON_GRID from being read.
			Assert.True(config.Edit.OnGrid);
			// POSE_FORE is the fore color of the VPD pattern type; "red" can't be read, so it
			// keeps a new Config's default.
			Assert.Equal(new Option.Config().Color.GetPatternColor(Patterns.Type.VPD).ForeColor, config.Color.GetPatternColor(Patterns.Type.VPD).ForeColor);
			// FREQUENCY=0 reads as the first enum value, MANUAL.
			Assert.Equal(Option.VersionCheck.Frequency.MANUAL, config.Version.Frequency);
		}
	}
}
