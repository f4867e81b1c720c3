/*
 * Checks helper functions from the shared libraries on fixed inputs, including one sample row's
 * long text turned into HTML.
 */
using System;
using System.Data;
using System.Linq;

using ILStandardLIB;
using ILVSLib;

using Xunit;

namespace exnWBS.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void IsWIRowIsTrueForTheWorkPackageTypeOnly()
        {
            Assert.True("EX01".IsWIRow());
            Assert.False("EX00".IsWIRow());
            Assert.False("EX02".IsWIRow());
            // Only the exact code counts; a longer string that starts with it does not.
            Assert.False("EX010".IsWIRow());
            Assert.False(((String)null).IsWIRow());
        }

        [Fact]
        public void O2iGivesTheNumberOrTheFallback()
        {
            Assert.Equal(10, ((Object)10).o2i(-1));
            Assert.Equal(3, ((Object)"3").o2i(-1));
            Assert.Equal(-1, ((Object)null).o2i(-1));
            Assert.Equal(-1, DBNull.Value.o2i(-1));
            Assert.Equal(-1, ((Object)"web").o2i(-1));
            // 1e12 is beyond the int range, so it also gives the fallback.
            Assert.Equal(-1, ((Object)1e12).o2i(-1));
        }

        [Fact]
        public void WriteTokenSetsTheNamedTokenInPlaceOrAtTheEnd()
        {
            Assert.Equal("CostCenterId=A", ilLIB.WriteToken("CostCenterId", "", "A", ";"));
            Assert.Equal("x=1;CostCenterId=B;y=2", ilLIB.WriteToken("CostCenterId", "x=1;CostCenterId=A;y=2", "B", ";"));
            // CostCenterIds only starts with the name, so it is left alone and the token is
            // appended after the separator.
            Assert.Equal("CostCenterIds=7;CostCenterId=B", ilLIB.WriteToken("CostCenterId", "CostCenterIds=7", "B", ";"));
        }

        [Fact]
        public void LongTextBecomesAnHtmlPageHeadedByItsPosition()
        {
            DataRow row = Sample.Project().WBS.Rows.Cast<DataRow>().Single(r => Sample.Id(101).Equals(r["WPGID"]));
            // The stored bytes become a string, which becomes HTML headed by the row's ObjPos in
            // h4, with & escaped as &amp;.
            String html = mum.mumUtils.Convert_TextLongXML2HTML(ilStandardLIB.ByteArrToStr((Byte[])row["WPUIText"]), row["ObjPos"].ToString());
            Assert.Contains("<body><h4>1</h4><p>Εκσκαφή θεμελίων σε έδαφος γαιώδες, με μηχανικά μέσα.</p><p>Περιλαμβάνονται η φόρτωση &amp; η μεταφορά των προϊόντων.</p></body>", html);
            Assert.Contains("<body></body>", mum.mumUtils.Convert_TextLongXML2HTML(ilStandardLIB.ByteArrToStr(new Byte[0]), "0"));
        }
    }
}
