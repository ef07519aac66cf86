/*
 * Checks XmlClass round trips. It builds a GBK document with a root and child nodes and writes a
 * DataTable into it, where columns starting with @ become row attributes. It then queries single
 * nodes and reads rows back into tables and rows, renaming columns through a hashtable. It also
 * loads tab-separated text files into new or existing tables.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Ipublic.Iclass;
using Xunit;

namespace Znyb.Tests
{
    public class XmlClassTests
    {
        [Fact]
        public void BuiltXml_ReadsBackWithAttributeColumnsAndRenames()
        {
            XmlClass xc = new XmlClass();
            XmlElement root = xc.CreateXmlDocument("GBK", "input");
            XmlNode node = root;
            // The surrounding spaces of " 0001 " are trimmed away in the written node.
            xc.NewXmlNode(ref node, new Dictionary<string, string> { { "aac001", " 0001 " } });
            DataTable dt = new DataTable();
            dt.Columns.Add("@no");
            dt.Columns.Add("xmbm");
            dt.Rows.Add("1", "A01");
            dt.Rows.Add("2", "B02");
            string xml = XmlClass.GetDataTableToXml(dt, root, "row");
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"GBK\" standalone=\"yes\"?><input><aac001>0001</aac001><row no=\"1\"><xmbm>A01</xmbm></row>", xml);

            Assert.Equal("0001", xc.QueryXmlNode(xml, "/input/aac001"));
            // A path with no node gives an empty string, not null.
            Assert.Equal("", xc.QueryXmlNode(xml, "/input/none"));
            DataTable back = xc.GetXmlToDt(xml, "/input/row/", new Hashtable { { "xmbm", "XMBM" } });
            // The attribute column keeps its @no name, and xmbm is renamed XMBM by the hashtable.
            Assert.Equal(new[] { "@no", "XMBM" }, new[] { back.Columns[0].ColumnName, back.Columns[1].ColumnName });
            Assert.Equal("B02", back.Rows[1]["XMBM"]);
            Assert.Null(xc.GetXmlToDr(xml, "missing"));
            Assert.Equal("A01", xc.GetXmlToDr(xml, "row", new Hashtable { { "xmbm", "XMBM" } })["XMBM"]);
        }

        [Fact]
        public void FileToDatatable_SkipsShortLinesOrCutsTextToTheColumnLength()
        {
            string file = Path.GetTempFileName();
            // Four lines: a full one, a single field, an empty one, and one with a trailing space
            // and an extra field.
            File.WriteAllText(file, "A01\t阿莫西林\t粒\nB02\n\nC03\t板蓝根颗粒 \t袋\textra\n", System.Text.Encoding.Default);
            XmlClass xc = new XmlClass();
            DataTable dt = xc.FileToDatatable(file, new[] { "bm", "mc", "dw" });
            // Lines with fewer fields than names are skipped, leaving 2 rows, and the trailing
            // space of the kept name is cut.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("板蓝根颗粒", dt.Rows[1]["mc"]);

            DataTable target = new DataTable();
            target.Columns.Add("bm").MaxLength = 2;
            target.Columns.Add("mc");
            target.Columns.Add("py");
            target.Rows.Add("ol");
            // Fields go to bm and mc, and py is filled from mc as initial letters, AMXL for the
            // first row.
            xc.FileToDatatable(file, new[] { "bm", "mc" }, new[] { "mc", "py" }, ref target);
            // The existing row is replaced. Three rows come from the three non-empty lines,
            // because this overload keeps the short B02 line with mc null.
            Assert.Equal(3, target.Rows.Count);
            // A01 is cut to A0 by the column's MaxLength of 2.
            Assert.Equal("A0", target.Rows[0]["bm"]);
            Assert.Equal("AMXL", target.Rows[0]["py"]);
            Assert.Equal(System.DBNull.Value, target.Rows[1]["mc"]);
            Assert.Equal("BLGKL", target.Rows[2]["py"]);
            File.Delete(file);
        }
    }
}
