/*
 * Holds a wash program as an ordered list of steps. The list is loaded from and saved to a file of
 * 30-byte step records placed back to back, with no header or footer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public class AutoWashProgram
    {
        public List<AutoWashProgramStep> Program { get; set; }

        /// <summary>
        /// A new program starts with three steps in this order: user stop, stop and pause. Only the
        /// last two set M2BusDevices.
        /// </summary>
        public AutoWashProgram()
        {
            Program = new List<AutoWashProgramStep> ();
            Program.Add(new AutoWashProgramStep { Header = AutoWashProgramStepHeader.HEADER_USER_STOP });
            Program.Add(new AutoWashProgramStep { Header = AutoWashProgramStepHeader.HEADER_STOP, M2BusDevices = AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__NONE });
            Program.Add(new AutoWashProgramStep { Header = AutoWashProgramStepHeader.HEADER_PAUSE, M2BusDevices = AutoWashProgramStepM2BusFlags.M2BUS_DEVICE__NONE });
        }

        public AutoWashProgram(string path)
        {
            Program = new List<AutoWashProgramStep>();
            using (FileStream f = new FileStream(path, FileMode.Open))
            {
                byte[] buffer = new byte[30];
                while (f.Position < f.Length)
                {
                    // A shorter chunk at the end of the file still moves the position to the end,
                    // so the loop stops, but that partial record is not added.
                    if (f.Read(buffer, 0, 30) == 30)
                    {
                        Program.Add(new AutoWashProgramStep(buffer));
                    }
                }
            }
        }

        public void Save(string path)
        {
            using (FileStream f = new FileStream(path, FileMode.Create))
            {
                for (int i = 0; i < Program.Count; i++)
                {
                    // Steps are written in list order with nothing between them. Reloading gives
                    // back the same steps only if each array is exactly 30 bytes long.
                    byte[] buffer = Program[i].ToArray();
                    f.Write(buffer, 0, buffer.Length);
                }
            }
        }
    }
}
