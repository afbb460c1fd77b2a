/*
 * Converts IPv4 addresses to unsigned integers with the first octet highest, so ranges can be
 * compared and walked numerically. reverseBytesArray prepares values for conversion back to dotted
 * strings. GetIpRangesWithExclusions uses these conversions to expand exclusions into single
 * addresses, cut each included range around them, and return the pieces as "a.b.c.d" or
 * "start-end" strings. Entries that fail to parse are skipped silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

namespace Inspector2Installer
{
    public class IpRangeFinder
    {
        /// <summary>
        /// Lazily yields every address from startIP to endIP inclusive; it yields nothing when
        /// start is above end.
        /// </summary>
        public IEnumerable<string> GetIPRange(IPAddress startIP, IPAddress endIP)
        {
            uint sIP = ipToUint(startIP.GetAddressBytes());
            uint eIP = ipToUint(endIP.GetAddressBytes());
            while (sIP <= eIP)
            {
                yield return new IPAddress(reverseBytesArray(sIP)).ToString();
                sIP++;
            }
        }

        public bool IsInIPRange(IPAddress startIP, IPAddress endIP, IPAddress testIP)
        {
            uint sIP = ipToUint(startIP.GetAddressBytes());
            uint eIP = ipToUint(endIP.GetAddressBytes());
            uint tIP = ipToUint(testIP.GetAddressBytes());
            return sIP <= tIP && tIP <= eIP;
        }

        public bool IsInIPRange(string ip, string netMask, string testIP)
        {
            IPAddress address;
            IPAddress netMaskAddress;
            IPAddress testAddress;

            address = IPAddress.Parse(ip);
            netMaskAddress = IPAddress.Parse(netMask);
            testAddress = IPAddress.Parse(testIP);

            uint ipAddress = ipToUint(address.GetAddressBytes());
            uint netMaskAddressInt = ipToUint(netMaskAddress.GetAddressBytes());
            uint testIPInt = ipToUint(testAddress.GetAddressBytes());

            uint network = ipAddress & netMaskAddressInt;
            uint broadcast = (network | (0xFFFFFFFF & ~netMaskAddressInt));

            return testIPInt >= network && testIPInt <= broadcast;
        }

        public bool IsInIPRange(uint startIP, uint endIP, uint testIP)
        {
            return startIP <= testIP && testIP <= endIP;
        }

        /// <summary>
        /// Swaps the value's byte order through BitConverter, so the result depends on the
        /// machine's endianness.
        /// </summary>
        protected uint reverseBytesArray(uint ip)
        {
            byte[] address = BitConverter.GetBytes(ip);
            Array.Reverse(address);
            return (uint)BitConverter.ToInt32(address, 0);
        }

        public static uint ipToUint(byte[] ipBytes)
        {
            System.ComponentModel.ByteConverter bc = new System.ComponentModel.ByteConverter();

            uint uintIP = 0;
            int byteOffset = 24;

            foreach (byte octet in ipBytes)
            {
                if (uintIP == 0)
                {
                    uintIP = ((uint)bc.ConvertTo(octet, typeof(uint))) << byteOffset;
                }
                else if (byteOffset >= 8)
                    uintIP += ((uint)bc.ConvertTo(octet, typeof(uint))) << byteOffset;
                else
                    uintIP += ((uint)bc.ConvertTo(octet, typeof(uint)));

                byteOffset -= 8;
            }
            return uintIP;

        }

        public List<string> GetIpRangesWithExclusions(List<string> includedRanges, List<string> excludedRanges)
        {
            List<string> ranges = new List<string>();
            List<uint> individualExcluded = new List<uint>();

            //Get the list of individually excluded IPs from excludedRanges
            foreach (string excludedIpOrRange in excludedRanges)
            {
                try
                {
                    if (excludedIpOrRange.Contains("-"))
                    {
                        var start_end = excludedIpOrRange.Split('-');
                        if (start_end.Length != 2)
                            continue;

                        IPAddress sIP = IPAddress.Parse(start_end[0]);
                        uint sIP_Int = ipToUint(sIP.GetAddressBytes());

                        IPAddress eIP = IPAddress.Parse(start_end[1]);
                        uint eIP_Int = ipToUint(eIP.GetAddressBytes());

                        while (sIP_Int <= eIP_Int)
                        {
                            try
                            {
                                individualExcluded.Add(sIP_Int);
                            }
                            catch { }

                            sIP_Int++;
                        }
                    }
                    else
                    {
                        IPAddress ip = IPAddress.Parse(excludedIpOrRange);
                        individualExcluded.Add(ipToUint(ip.GetAddressBytes()));
                    }
                }
                catch { }
            }

            //parse includedRanges
            Dictionary<uint, uint> includedClean = new Dictionary<uint, uint>();
            foreach (string includedIpOrRange in includedRanges)
            {
                try
                {
                    uint sIP_Int = 0;
                    uint eIP_Int = 0;

                    if (includedIpOrRange.Contains("-"))
                    {
                        var start_end = includedIpOrRange.Split('-');
                        if (start_end.Length != 2)
                            continue;

                        IPAddress sIP = IPAddress.Parse(start_end[0]);
                        sIP_Int = ipToUint(sIP.GetAddressBytes());

                        IPAddress eIP = IPAddress.Parse(start_end[1]);
                        eIP_Int = ipToUint(eIP.GetAddressBytes());
                    }
                    else
                    {
                        IPAddress eIP = IPAddress.Parse(includedIpOrRange);
                        sIP_Int = ipToUint(eIP.GetAddressBytes());
                        eIP_Int = sIP_Int;
                    }

                    List<uint> excludedInThisRange = new List<uint>();

                    //compile excluded IPs for this range
                    foreach (uint excludedIP in individualExcluded)
                    {
                        try
                        {
                            if (IsInIPRange(sIP_Int, eIP_Int, excludedIP))
                            {
                                excludedInThisRange.Add(excludedIP);
                            }
                        }
                        catch { }
                    }

                    if (excludedInThisRange.Count == 0)
                    {
                        // Keyed by start address, so a later entry with the same start replaces
                        // the earlier end.
                        includedClean[sIP_Int] = eIP_Int;
                    }
                    else
                    {
                        //exclude them and add each IP range separately
                        uint thisSIP = 0;
                        // thisSIP of 0 means no run is open. An excluded address closes the open
                        // run at i - 1, and the next kept address opens a new run. A run still
                        // open after the loop ends at eIP_Int.
                        for (uint i = sIP_Int; i <= eIP_Int; i++)
                        {
                            if (excludedInThisRange.Contains(i))
                            {
                                if (thisSIP != 0)
                                {
                                    includedClean[thisSIP] = i - 1;
                                    thisSIP = 0;
                                }
                                continue;
                            }

                            if (thisSIP == 0)
                                thisSIP = i;
                        }
                        if (thisSIP != 0)
                        {
                            includedClean[thisSIP] = eIP_Int;
                        }
                    }
                }
                catch { }

                // This loop sits inside the loop over included entries, so includedClean is
                // written out again after each entry. The Contains checks keep each string once in
                // ranges, in first-seen order.
                foreach (var kvp in includedClean)
                {
                    string include = new IPAddress(reverseBytesArray(kvp.Key)).ToString();
                    // A run of one address is written without a dash.
                    if (kvp.Key == kvp.Value)
                    {
                        if (!ranges.Contains(include))
                        {
                            ranges.Add(include);
                        }
                    }
                    else
                    {
                        string includeEnd = new IPAddress(reverseBytesArray(kvp.Value)).ToString();
                        string ipRange = include + "-" + includeEnd;
                        if (!ranges.Contains(ipRange))
                        {
                            ranges.Add(ipRange);
                        }
                    }
                }
            }

            return ranges;
        }
    }
}
