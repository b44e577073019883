/*
 * Tests template expansion on Attributes and the typed conversions built on it. Format replaces
 * [KEY|default] placeholders and reads a file when the template starts with @. FormatAsBool,
 * FormatAsDouble, FormatAsInt, FormatAsDateTime and FormatAsColor return the caller's default when
 * the text cannot be read.
 */
using System;
using System.IO;
using DrariMex.GalmeLio.Data;
using Xunit;
using CoreColor = DrariMex.GalmeLio.Core.Color;

namespace Tests
{
    public class TemplateTests
    {
        /// <summary>
        /// The fixture holds a value padded with spaces, a number and an empty string, to exercise
        /// trimming, conversion and the missing-value path.
        /// </summary>
        static Attributes Attrs()
        {
            Attributes a = new Attributes();
            a["NAME"] = " Main St ";
            a["H"] = 12.5;
            a["EMPTY"] = "";
            return a;
        }

        [Fact]
        public void PlaceholdersDefaultsAndFiles()
        {
            Attributes a = Attrs();
            // " Main St " is trimmed, and the missing TYPE falls back to its default, which is
            // also trimmed, from " n/a " to "n/a".
            Assert.Equal("Road: Main St (n/a)", a.Format("Road: [NAME|unknown] ([TYPE| n/a ])"));
            // An empty value counts as missing, so the default is used.
            Assert.Equal("x", a.Format("[EMPTY|x]"));
            // Key lookup is case-sensitive, and a missing key with no default gives an empty
            // string.
            Assert.Equal("", a.Format("[name]"));
            Assert.Equal("a [b", a.Format("a [b"));
            Assert.Null(a.Format(null));
            // brackets in a value are text: they neither expand nor pair with the template's
            a["REF"] = "see [NAME]";
            Assert.Equal("see [NAME]", a.Format("[REF]"));
            a["OPEN"] = "a[b";
            Assert.Equal("a[b and y", a.Format("[OPEN] and [X|y]"));
            // Only complete bracket pairs yield names; the stray "]" and the trailing "[" are
            // ignored.
            Assert.Equal(new[] { "OPEN" }, Attributes.GetAttributesFromFormatable("[OPEN] x ] ["));

            string file = Path.Combine(TestUtil.NewDir(), "d.txt");
            File.WriteAllText(file, "from [file]");
            a["F"] = file;
            // After @, the expanded template is taken as a file path, and the file's text is
            // returned without being expanded itself.
            Assert.Equal("from [file]", a.Format("@[F]"));
            // A missing file gives an empty string rather than an exception.
            Assert.Equal("", a.Format("@" + file + ".missing"));
        }

        [Fact]
        public void BoolWords()
        {
            Attributes a = Attrs();
            // Words are matched case-insensitively, and German words are accepted too.
            foreach (string t in new[] { "true", "YES", "y", "1", "x", "Wahr" })
                Assert.True(a.FormatAsBool(t, false));
            foreach (string f in new[] { "false", "no", "N", "0", "-", "falsch" })
                Assert.False(a.FormatAsBool(f, true));
            // A leading "!" negates the parsed word, so "!0" gives true.
            Assert.False(a.FormatAsBool("!yes", true));
            Assert.True(a.FormatAsBool("!0", false));
            // A leading space makes the word unrecognised, so the default comes back.
            Assert.True(a.FormatAsBool(" true", true) && !a.FormatAsBool(" true", false));
            Assert.False(a.FormatAsBool("[EMPTY]", false));
        }

        [Fact]
        public void NumbersAndDates()
        {
            Attributes a = Attrs();
            Assert.Equal(12.5, a.FormatAsDouble("[H]", -1));
            Assert.Equal(-1, a.FormatAsDouble("abc", -1));
            // "512.0" is not accepted as an integer, so the default of 7 is returned.
            Assert.Equal(7, a.FormatAsInt("512.0", 7));
            DateTime def = new DateTime(2000, 1, 1);
            Assert.Equal(new DateTime(2010, 5, 3, 14, 30, 0), a.FormatAsDateTime("2010-05-03T14:30:00Z", def, false));
            // With the last argument true, the time of day is dropped, leaving midnight.
            Assert.Equal(new DateTime(2010, 5, 3), a.FormatAsDateTime("2010-05-03T14:30:00", def, true));
            // The slash-separated form is not accepted, so the default is returned.
            Assert.Equal(def, a.FormatAsDateTime("2010/05/03", def, false));
        }

        [Fact]
        public void ColorForms()
        {
            Attributes a = Attrs();
            CoreColor def = new CoreColor(1, 2, 3, 4);
            // With a # prefix the digits read as RRGGBBAA, so 80 becomes an alpha of 128.
            CoreColor c = a.FormatAsColor("#FF000080", def);
            Assert.Equal(new[] { 255, 0, 0, 128 }, new int[] { c.Red, c.Green, c.Blue, c.Alpha });
            // Six digits carry no alpha, so the colour is opaque at 255.
            c = a.FormatAsColor("x00ff00", def);
            Assert.Equal(new[] { 0, 255, 0, 255 }, new int[] { c.Red, c.Green, c.Blue, c.Alpha });
            // Eight digits without a prefix read as AABBGGRR: 80 is the alpha, ff the blue, and 00
            // each for green and red.
            c = a.FormatAsColor("80ff0000", def);
            Assert.Equal(new[] { 0, 0, 255, 128 }, new int[] { c.Red, c.Green, c.Blue, c.Alpha });
            // Five digits are invalid, so the default red of 1 is kept.
            c = a.FormatAsColor("#12345", def);
            Assert.Equal(1, c.Red);
            c = a.FormatAsColor("zz0000ff", def);
            Assert.Equal(4, c.Alpha);
        }
    }
}
