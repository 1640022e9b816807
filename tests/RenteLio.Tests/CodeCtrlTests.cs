/*
 * Tests that CodeString round-trips text under each flag and gives a different code per flag. Also
 * tests that a parameter code converts to network form and back, that empty or unchanged input is
 * refused with null output, and that CreateCodeNumber zeroes the key pair for a kind it does not
 * know.
 */
using RenteLio.Code;
using RenteLio.ComConst;
using Xunit;

namespace RenteLio.Tests
{
    [Collection("App")]
    public class CodeCtrlTests
    {
        [Fact]
        public void CodeStringRoundTripsWithAnotherKeyForEachFlag()
        {
            string[] codes = new string[3];
            for (int flg = 0; flg < 3; flg++)
            {
                string plain;
                Assert.True(CodeCtrl.CodeString(true, flg, "プロファイル 42", out codes[flg]));
                Assert.True(CodeCtrl.CodeString(false, flg, codes[flg], out plain));
                Assert.Equal("プロファイル 42", plain);
            }
            // Three distinct codes for the same text show that flags 0, 1 and 2 each give a
            // different code.
            Assert.Equal(3, new System.Collections.Generic.HashSet<string>(codes).Count);
        }

        [Fact]
        public void ParameterGoesToNetworkFormAndBack()
        {
            string param, network = null, plain = null, again = null, back;
            Assert.True(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, "SERIAL-0001", out param));

            // The second argument is the text the input is compared with. Since "" differs from
            // param, it does not block the conversion.
            Assert.True(CodeCtrl.EncryParam2NW(param, "", ref network));
            Assert.True(CodeCtrl.DecryNW2Param(network, ref plain));
            Assert.Equal("SERIAL-0001", plain);

            plain = null;
            // The overload with a third argument also gives the parameter form, which CodeString
            // with CODE_FLG3_PARAM decodes to the original text.
            Assert.True(CodeCtrl.DecryNW2Param(network, ref plain, ref again));
            Assert.Equal("SERIAL-0001", plain);
            Assert.True(CodeCtrl.CodeString(false, AbComConst.CODE_FLG3_PARAM, again, out back));
            Assert.Equal("SERIAL-0001", back);
        }

        [Fact]
        public void EmptyOrUnchangedInputIsRefused()
        {
            string code, network = null, plain = null;
            Assert.False(CodeCtrl.CodeString(true, AbComConst.CODE_FLG1_NW, "", out code));
            Assert.Null(code);
            Assert.False(CodeCtrl.DecryNW2Param("", ref plain));
            Assert.Null(plain);
            // the input equal to the text it is compared with
            Assert.False(CodeCtrl.EncryParam2NW("INIT", "INIT", ref network));
            Assert.Null(network);
        }

        [Fact]
        public void UnknownKindGivesNoKeyNumbers()
        {
            int key1 = AbComConst.NT_SEC_KEY_CODE_A, key2 = AbComConst.NT_SEC_KEY_CODE_B;
            CodeCtrl.CreateCodeNumber(99, ref key1, ref key2);
            Assert.Equal(0, key1);
            Assert.Equal(0, key2);
        }
    }
}
