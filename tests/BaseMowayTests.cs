/*
 * Runs base_moway_class against mpusbapi.dll, which these tests also call directly. Load writes an
 * Intel HEX text to a temporary file and passes it to Soft_load, then RobotWord asks the same DLL
 * for a word of robot memory to see what was written. Return codes are checked as they come: 0 for
 * a loaded file, 1 for a rejected one, and 101 or 102 while MPUSB_UNPLUGGED or MPUSB_ROBOT_OFF is
 * set.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using base_moway;
using Xunit;

namespace Tests
{
    public class BaseMowayTests
    {
        // The programmer stand-in, read as base_moway_class reads the robot: order 5, address, count
        [DllImport("mpusbapi.dll")]
        static extern uint _MPUSBWrite(IntPtr handle, byte[] data, uint length, out uint sent, uint ms);
        [DllImport("mpusbapi.dll")]
        static extern uint _MPUSBRead(IntPtr handle, [Out] byte[] data, uint length, out uint received, uint ms);

        static int RobotWord(int address)
        {
            byte[] packet = { 5, (byte)(address >> 8), (byte)address, 1 };
            uint n;
            _MPUSBWrite(IntPtr.Zero, packet, 4, out n, 0);
            _MPUSBRead(IntPtr.Zero, packet, 4, out n, 0);
            // The reply's third and fourth bytes hold the word low byte first, so bytes 8C and 30
            // give 0x308C. The handle, the timeout and the status returns go unchecked.
            return packet[2] | packet[3] << 8;
        }

        static int Load(string hex)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, hex);
            // The finally deletes the temporary file whether Soft_load returns or throws.
            try { return new base_moway_class().Soft_load(file); }
            finally { File.Delete(file); }
        }

        [Fact]
        public void LoadsTheHexFileIntoTheRobot()
        {
            // Byte address 0010 is word 8, low byte first; EEPROM from 4200; the config record is skipped
            Assert.Equal(0, Load(":040010008C30080028\n:044200002A00070089\n:02400E00B13FC0\n:00000001FF\n"));
            // The first record starts at byte 0x10, so its four bytes fill words 8 and 9. The
            // EEPROM record at byte 0x4200 lands at word 0x2100, with one data byte per word.
            Assert.Equal(0x308C, RobotWord(8));
            Assert.Equal(0x0008, RobotWord(9));
            Assert.Equal(0x2A, RobotWord(0x2100));
            Assert.Equal(0x07, RobotWord(0x2101));
        }

        /// <summary>
        /// The first row's checksum is one off. 04+00+10+00+8C+30+08+00 is 0xD8, so the right byte
        /// is 0x100-0xD8 = 0x28. In the third row, byte 0x41FE is word 0x20FF.
        /// </summary>
        [Theory]
        [InlineData(":040010008C30080029\n:00000001FF\n")]  // bad checksum
        [InlineData(":040010008C30080028\n")]  // no end record
        [InlineData(":0241FE000000BF\n:00000001FF\n")]  // just below EEPROM: past the program words
        [InlineData(":040010008C30080028\n\n:00000001FF\n")]  // a blank line
        public void RejectsABadHexFile(string hex)
        {
            Assert.Equal(1, Load(hex));
        }

        [Fact]
        public void ReadsTheBatteryLevel()
        {
            Assert.Equal(80, new base_moway_class().Batt_monitor());
        }

        [Theory]
        [InlineData("MPUSB_UNPLUGGED", 101)]
        [InlineData("MPUSB_ROBOT_OFF", 102)]
        public void ReportsTheProgrammerAndRobotState(string variable, int code)
        {
            // No file is written for none.hex, yet the state code is expected from both calls. The
            // finally sets the variable to null, which deletes it, so it does not reach later
            // tests.
            Environment.SetEnvironmentVariable(variable, "1");
            try
            {
                Assert.Equal(code, new base_moway_class().Soft_load("none.hex"));
                Assert.Equal(code, new base_moway_class().Batt_monitor());
            }
            finally { Environment.SetEnvironmentVariable(variable, null); }
        }
    }
}
