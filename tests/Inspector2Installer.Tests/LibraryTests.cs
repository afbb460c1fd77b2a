/*
 * Checks the installer's helper classes directly, without the wizard: finding the Hyper-V
 * integration service in the host's language, sampled file checksums, encryption and challenge
 * responses, and IP range arithmetic. Only the integration-service test uses the lab, swapping its
 * inventory with Reset between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class LibraryTests
    {
        private readonly Lab lab;

        public LibraryTests(Lab lab)
        {
            this.lab = lab;
            // Resets the lab before each test, so an inventory changed by an earlier test does not
            // carry over.
            lab.Reset();
        }

        [Fact]
        public void IntegrationServiceIsFoundByTheHostsLanguageAndWaitedFor()
        {
            // A temp log file lets the test read the messages InstallHelper writes while it
            // searches.
            string log = Path.GetTempFileName();
            System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
            InstallHelper ih = new InstallHelper("Build Server", new List<Task>(), bgw, log);
            Assert.True(ih.GetHyperVIntegrationService("Build Server"));
            Assert.Equal("english", SharedData.installLanguage);

            // The inventory now names the service only in German, so English is tried first,
            // fails, and installLanguage becomes german.
            lab.Reset(RequirementsTests.Inventory("Key-Value Pair Exchange", "Austausch von Schl\u00fcsselwertepaaren"));
            Assert.True(ih.GetHyperVIntegrationService("Build Server"));
            Assert.Equal("german", SharedData.installLanguage);
            Assert.Contains("Trying: English", File.ReadAllText(log));
            Assert.Contains("Failed. Wrong language.", File.ReadAllText(log));

            lab.Reset(RequirementsTests.Inventory("Key-Value Pair Exchange", "Unknown Exchange"));
            // With a name in no known language the search returns false.
            Assert.False(ih.GetHyperVIntegrationService("Build Server"));
        }

        [Fact]
        public void ChecksumSamplesLargeFilesAndHashesSmallOnesWhole()
        {
            string small = Path.GetTempFileName();
            string large = Path.GetTempFileName();
            File.WriteAllText(small, "short file");
            // 5000 bytes; i * 7 wraps in the byte cast, so different stretches of the file have
            // different contents.
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(large, data);

            // A 10-byte file is below the 2000-byte sample size, so its checksum equals the MD5 of
            // the whole file.
            Assert.Equal(NdChkSum.GetMD5HashFromFile(small), NdChkSum.GetChksum(small, 2000));

            // For 5000 bytes and a 2000-byte sample, the expected hash covers bytes 0-999 and
            // 4000-4999: half the sample from each end.
            byte[] sample = data.Take(1000).Concat(data.Skip(4000)).ToArray();
            string expected = BitConverter.ToString(MD5.Create().ComputeHash(sample)).Replace("-", "").ToLower();
            Assert.Equal(expected, NdChkSum.GetChksum(large, 2000));
            // With a 1000-byte sample the halves are bytes 0-499 and 4500-4999.
            sample = data.Take(500).Concat(data.Skip(4500)).ToArray();
            Assert.Equal(BitConverter.ToString(MD5.Create().ComputeHash(sample)).Replace("-", "").ToLower(), NdChkSum.GetChksum(large, 1000));
            Assert.NotEqual(NdChkSum.GetMD5HashFromFile(large), NdChkSum.GetChksum(large, 2000));
            // A missing file gives a result string starting with "FAILED: " instead of an
            // exception.
            Assert.StartsWith("FAILED: ", NdChkSum.GetChksum(large + ".missing", 2000));
        }

        [Fact]
        public void EncryptionRoundTripsAndAnswersChallenges()
        {
            string cipher = EncryptionUtil.Encrypt("tester@example.com");
            Assert.NotEqual("tester@example.com", cipher);
            Assert.Equal("tester@example.com", EncryptionUtil.Decrypt(cipher));
            // GetCipher returns the same cipher text as Encrypt, so encrypting the same text twice
            // gives the same result.
            Assert.Equal(cipher, Util.GetCipher("tester@example.com"));

            // Responses are 8 letters or digits, repeat for the same challenge and change when one
            // character of it changes.
            string response = EncryptionUtil.GetResponse("ABC123");
            Assert.Matches("^[A-Za-z0-9]{8}$", response);
            Assert.Equal(response, EncryptionUtil.GetResponse("ABC123"));
            Assert.NotEqual(response, EncryptionUtil.GetResponse("ABC124"));
        }

        [Fact]
        public void IpRangesMasksAndExclusions()
        {
            IpRangeFinder f = new IpRangeFinder();
            // The range includes both ends and runs across the octet boundary: .254, .255, then
            // 2.0.
            Assert.Equal(new[] { "192.168.1.254", "192.168.1.255", "192.168.2.0" },
                f.GetIPRange(IPAddress.Parse("192.168.1.254"), IPAddress.Parse("192.168.2.0")).ToArray());
            Assert.True(f.IsInIPRange("10.1.2.3", "255.255.0.0", "10.1.200.7"));
            Assert.False(f.IsInIPRange("10.1.2.3", "255.255.0.0", "10.2.0.1"));
            Assert.True(f.IsInIPRange(IPAddress.Parse("10.0.0.1"), IPAddress.Parse("10.0.1.0"), IPAddress.Parse("10.0.0.200")));

            List<string> ranges = f.GetIpRangesWithExclusions(
                new List<string> { "10.0.0.1-10.0.0.10", "10.0.5.1" },
                new List<string> { "10.0.0.3", "10.0.0.6-10.0.0.7", "10.0.0.10" });
            Assert.Equal(new[] { "10.0.0.1-10.0.0.2", "10.0.0.4-10.0.0.5", "10.0.0.8-10.0.0.9", "10.0.5.1" }, ranges);
        }
    }
}
