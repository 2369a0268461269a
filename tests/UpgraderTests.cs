/*
 * Tests that Upgrader line pieces turn back into code: string pieces swap numbered placeholders
 * for literals from a shared static list, and param pieces return their text as is.
 */
using System;
using System.Collections.Generic;
using Upgrader;
using Xunit;

namespace Tests
{
    public class UpgraderTests
    {
        [Fact]
        public void StringPieceRestoresEachLiteralByItsNumber()
        {
            // The list is static and shared, so it is set first; numbers count from 1, so QUAT#001
            // is the first entry.
            FullLineStructure.quatsStringList = new List<string> { "\"Hello, world\"", "\"x\"" };
            var piece = new ParsedMethodInfoString { str = "f(QUAT#002, QUAT#001, QUAT#002)" };
            Assert.Equal("f(\"x\", \"Hello, world\", \"x\")", piece.ToCodeString());
            Assert.Equal(FullLineStructureType.String, piece.type);
            // QUAT#003 names a third entry that the two-item list lacks.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ParsedMethodInfoString { str = "QUAT#003" }.ToCodeString());
        }

        [Fact]
        public void ParamPieceGivesItsTextBackUnchanged()
        {
            var piece = new ParsedmethodInfoParam { str = "a, QUAT#001" };
            Assert.Equal("a, QUAT#001", piece.ToCodeString());
            Assert.Equal(FullLineStructureType.Param, piece.type);
        }
    }
}
