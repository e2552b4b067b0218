/*
 * Tests the licence helpers: a key pair from GenerateKeys encrypts a licence XML built by Lic, and
 * validity needs a date not before today and a hardware ID equal to this machine's. Other tests
 * cover malformed XML, the MD5 string form and the MAC address record.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using EltaFen;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    public class J13_Licence
    {
        // A licence XML made here, never one for the product
        static string Lic(int days, string hardwareId) =>
            "<Licence><UserName>J13 test user, no customer</UserName><HardWareID>" + hardwareId + "</HardWareID><DateTime>"
            + DateTime.Today.AddDays(days).ToString("yyyy-MM-dd") + "</DateTime></Licence>";

        [Fact]
        public void Licence_encrypted_with_a_test_key_decrypts_with_its_pair_only_and_passes()
        {
            string pub = null, priv = null, pub2 = null, priv2 = null;
            // A second pair lets the test check that a wrong private key does not recover the
            // text.
            Common.GenerateKeys(ref pub, ref priv);
            Common.GenerateKeys(ref pub2, ref priv2);
            string xml = Lic(30, Common.delGetHardwareId());
            Assert.True(xml.Length > 117); // more than one RSA block

            string enc = xml.EncryptRSA(pub);
            string back = enc.DecryptRSA(priv);
            Assert.Equal(xml, back);
            Assert.True(Common.IsLicenceValid(back));
            Assert.Equal("J13 test user, no customer", Common.GetUserName(back));

            string wrong;
            // A wrong key may throw or give other text; either counts as failing.
            try { wrong = enc.DecryptRSA(priv2); }
            catch (CryptographicException) { wrong = null; }
            Assert.NotEqual(xml, wrong);
        }

        [Theory]
        [InlineData(-1, true, false, true)]
        [InlineData(0, true, true, true)]
        [InlineData(1, false, true, false)]
        public void Licence_needs_a_date_not_past_and_this_machine(int days, bool thisMachine, bool dateOk, bool hardwareOk)
        {
            // Today still passes and yesterday does not; any ID but this machine's fails.
            string xml = Lic(days, thisMachine ? Common.delGetHardwareId() : "0A1B2C3D4E5F");
            Assert.Equal(dateOk, Common.IsDateValid(xml));
            Assert.Equal(hardwareOk, Common.IsHardWareIDValid(xml));
            Assert.Equal(dateOk && hardwareOk, Common.IsLicenceValid(xml));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not a licence")]
        [InlineData("<Licence><DateTime>2999-01-01</DateTime>")]
        [InlineData("<Licence><DateTime>2999-01-01</DateTime></Licence>")]
        [InlineData("<Licence><HardWareID>{0}</HardWareID><DateTime>someday</DateTime></Licence>")]
        [InlineData("<Licence><HardWareID>{0}</HardWareID></Licence>")]
        public void Malformed_or_incomplete_licence_is_refused(string xml)
        {
            // {0} becomes this machine's ID, so each row fails only for its missing or bad part;
            // null must give false, not throw.
            Assert.False(Common.IsLicenceValid(xml == null ? null : string.Format(xml, Common.delGetHardwareId())));
        }

        [Fact]
        public void Md5_is_lower_case_hex()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".EncryptMd5());
        }

        [Fact]
        public void Mac_record_holds_an_up_interface_address()
        {
            var rec = JsonConvert.DeserializeObject<QUALEREN_MacAddr_Ver>(Common.Get_MacAddr_Ver_Json());
            // Twelve upper-case hex digits without separators, the form PhysicalAddress.ToString
            // gives, from an interface that is up and not loopback.
            Assert.Matches("^[0-9A-F]{12}$", rec.MacAddr);
            Assert.Equal(Common.GetMacAddress(), rec.MacAddr);
            Assert.Contains(NetworkInterface.GetAllNetworkInterfaces(), n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().ToString() == rec.MacAddr);
        }
    }
}
