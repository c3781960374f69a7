/*
 * Holds one device description in static fields and moves it between three forms: an XML file read
 * by Parse, a compact binary image written by SaveBinary and read back by LoadBinary, and HTML
 * reference pages built from template files by GenerateHTML. Parse, LoadBinary and InitSim each
 * replace the shared tables and set initialized, so whichever ran last defines what the writers
 * and the HTML generators see. ParseCmdFormat turns a letter string into the CmdParts lists that
 * lay out a command or response frame, and GenerateCommandFormatHTML renders those lists as
 * readable text. SaveBinary and LoadBinary must agree field by field on order and width, and
 * LoadBinary uses a count stored near the start of the image to decide which optional fields the
 * image holds.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;


namespace MiriTra
{
	public static class Config
	{
		#region fields

        /// <summary>
        /// Written by SaveBinary as a 0-terminated string; LoadBinary sets it to "N/A" when the
        /// stored count it calls statsLen is below 3.
        /// </summary>
        public static string partNumber;
        /// <summary>
        /// Stored big-endian in two bytes by SaveBinary; InitSim takes it from the executing
        /// assembly's build number instead of a file.
        /// </summary>
        public static ushort protocolVersion;

		public static string modelNumber;
        /// <summary>
        /// Kept as text but must parse as a ushort for SaveBinary, which stores the number, not the
        /// text.
        /// </summary>
        public static string xNum;
        /// <summary>
        /// One "kind,value" line per port, each ending in a line feed, for example "serial,A" then
        /// "ip,B"; SaveBinary writes the whole text as a single 0-terminated string.
        /// </summary>
        public static string supportedPorts;

		/// <summary>
		/// Each scaling and tm limit is saved as an 8-byte double in declaration order, except that
		/// kvRdbkScaling is written right after kvScaling and maRdbkScaling right after maScaling.
		/// </summary>
		public static double kvScaling;
		public static double maScaling;
        /// <summary>
        /// Parse copies kvScaling into this field only while it is still zero, and LoadBinary
        /// copies kvScaling into it when statsLen is below 8; maRdbkScaling follows maScaling by
        /// the same rules.
        /// </summary>
        public static double kvRdbkScaling;
        public static double maRdbkScaling;
		public static double phScaling;
		public static double fmScaling;
		public static double tmScaling;
		public static double tmWarning;
		public static double tmCritical;

		/// <summary>
		/// A single byte; GenerateCommandFormatHTML shows 0x20 as a space token and bytes from '!'
		/// up to 126 as the character itself.
		/// </summary>
		public static byte separator;
		/// <summary>
		/// The startByte and stopByte elements also set rstart and rstop, so response bytes differ
		/// from these only when a response element is read after them.
		/// </summary>
		public static byte start;
		public static byte stop;
        /// <summary>
        /// Response framing bytes, chosen instead of start and stop when a response layout is
        /// rendered and written separately into the binary image.
        /// </summary>
        public static byte rstart;
        public static byte rstop;
        /// <summary>
        /// The startString element also sets respStartString, and stopString sets respStopString,
        /// so the response string elements must come later in the XML to override them.
        /// </summary>
        public static string startString;
        public static string stopString;
        public static string respStartString;
        public static string respStopString;
        /// <summary>
        /// Decides whether a separator also follows the final argument when a command is rendered;
        /// stored in the binary image as one byte, 1 or 0.
        /// </summary>
        public static bool separatorAfterLastArg = false;
        /// <summary>
        /// Only an XML value of "no" or a stored 0 byte clears it; Parse and LoadBinary both set it
        /// true before reading.
        /// </summary>
        public static bool includeEndCharInChecksum = true;

        /// <summary>
        /// In this class only InitSim sets it; neither loader changes it.
        /// </summary>
        public static bool isSimulation;
        public static double simMaxKV;
        public static double simMaxmA;
        /// <summary>
        /// Set true at the start of InitSim, Parse and LoadBinary, before anything is read, so it
        /// stays true even when LoadBinary returns false or Parse throws.
        /// </summary>
        public static bool initialized = false;

		/// <summary>
		/// Keyed by command name; the name, not commandID, identifies a command here.
		/// </summary>
		public static Dictionary<string, Command> commands;
		/// <summary>
		/// Keyed by profile name; each profile holds steps entries in its KV, mA and seconds
		/// arrays.
		/// </summary>
		public static Dictionary<string, SeasoningProfile> seasoningProfiles;
		/// <summary>
		/// Maps a fault id to its text; the binary image keeps only the low 8 bits of each id and
		/// of the count.
		/// </summary>
		public static Dictionary<int, string> faultList;

        /// <summary>
        /// Each member's numeric value, 0 for CmdPreamble through 8 for CmdNewline, is the byte
        /// SaveBinary writes and LoadBinary casts back, so member order is part of the binary
        /// format. ParseCmdFormat maps the letters P, C, s, S, A, I, E, R and N onto them in that
        /// order.
        /// </summary>
        public enum CmdParts
        {
            CmdPreamble,
            CmdString,
            /// <summary>
            /// Unlike CmdSeparator, rendered only when the command has at least one argument.
            /// </summary>
            CmdSeparatorArgs,
            CmdSeparator,
            CmdArgs,
            CmdIntegrity,
            CmdEnd,
            CmdCarriageReturn,
            CmdNewline
        };
        /// <summary>
        /// One layout per port kind and direction. GenerateCommandFormatHTML detects a response
        /// layout by comparing against the three response list objects, so these exact instances
        /// matter, not only their contents.
        /// </summary>
        public static List<CmdParts> serialFormat;
        public static List<CmdParts> serialResponse;
        public static List<CmdParts> ipFormat;
        public static List<CmdParts> ipResponse;
        public static List<CmdParts> usbFormat;
        public static List<CmdParts> usbResponse;

		#endregion fields

        /// <summary>
        /// Opens the file and hands it to the StreamReader overload; the using block disposes the
        /// reader even when parsing throws.
        /// </summary>
        public static bool Parse(string filename)
        {
            using (StreamReader xmlFile = new StreamReader(filename))
                return Parse(xmlFile);
        }

        /// <summary>
        /// Appends one CmdParts per recognised letter, keeping the letters' order. Letters are
        /// case-sensitive, so 's' and 'S' differ, and any other character is skipped. For example
        /// "PCsAIE" gives Preamble, String, SeparatorArgs, Args, Integrity, End, while an empty
        /// string leaves the list empty.
        /// </summary>
        public static void ParseCmdFormat(string format, List<CmdParts> list)
        {
            char[] chars = format.ToCharArray();
            // Clearing first means a repeated format element replaces the earlier layout instead
            // of extending it.
            list.Clear();
            foreach (char c in chars)
            {
                switch (c)
                {
                    case 'P':
                        list.Add(CmdParts.CmdPreamble);
                        break;
                    case 'C':
                        list.Add(CmdParts.CmdString);
                        break;
                    case 's':
                        list.Add(CmdParts.CmdSeparatorArgs);
                        break;
                    case 'S':
                        list.Add(CmdParts.CmdSeparator);
                        break;
                    case 'A':
                        list.Add(CmdParts.CmdArgs);
                        break;
                    case 'I':
                        list.Add(CmdParts.CmdIntegrity);
                        break;
                    case 'E':
                        list.Add(CmdParts.CmdEnd);
                        break;
                    case 'R':
                        list.Add(CmdParts.CmdCarriageReturn);
                        break;
                    case 'N':
                        list.Add(CmdParts.CmdNewline);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets up a fixed simulated device without reading a file: empty command and profile
        /// tables, seven built-in fault names, fixed model and part identifiers, zeroed kvScaling,
        /// maScaling, phScaling and fmScaling, and the given maxima. The format lists, framing
        /// bytes, readback scalings and tmScaling keep whatever values they already had.
        /// </summary>
        public static void InitSim(double maxKV, double maxMA)
        {
            initialized = true;
            isSimulation = true;

            commands = new Dictionary<string, Command>();
            seasoningProfiles = new Dictionary<string, SeasoningProfile>();
            faultList = new Dictionary<int, string>();
            faultList.Add(1, "overVoltageFault");
            faultList.Add(2, "underVoltageFault");
            faultList.Add(3, "overCurrentFault");
            faultList.Add(4, "underCurrentFault");
            faultList.Add(5, "overTempFault");
            faultList.Add(6, "watchdogFault");
            faultList.Add(7, "interlockFault");

            modelNumber = "4126";
            xNum = "4126";
            partNumber = "SWD9000-001";
            // Version.Build is an int, so the cast keeps only its low 16 bits.
            protocolVersion = (ushort)System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
            kvScaling = 0;
            maScaling = 0;
            phScaling = 0;
            fmScaling = 0;
            simMaxKV = maxKV;
            simMaxmA = maxMA;
            tmWarning = 65;
            tmCritical = 70;
        }

		/// <summary>
		/// Resets every collection, the port list, the framing strings and the format flags, and
		/// then fills the fields from a flat scan of the elements. Scalars take the last value
		/// seen. Commands and faults with a repeated name or id overwrite the earlier entry, while a
		/// repeated profile name throws from Add. Always returns true, and bad numbers propagate as
		/// exceptions from Parse.
		/// </summary>
		public static bool Parse(StreamReader xmlFile)
		{
			// Set before reading, so it is already true if a malformed number throws partway
			// through.
			initialized = true;
			
			// Identifiers, scalings, tm limits, the separator and the framing bytes are not reset
			// below, so when their element is absent they keep any value from an earlier Parse,
			// LoadBinary or InitSim.
			commands = new Dictionary<string, Command>();
			seasoningProfiles = new Dictionary<string, SeasoningProfile>();
			faultList = new Dictionary<int, string>();
            serialFormat = new List<CmdParts>();
            serialResponse = new List<CmdParts>();
            ipFormat = new List<CmdParts>();
            ipResponse = new List<CmdParts>();
            usbFormat = new List<CmdParts>();
            usbResponse = new List<CmdParts>();
            supportedPorts = "";
            startString = stopString = respStartString = respStopString = null;

            separatorAfterLastArg = false;
            includeEndCharInChecksum = true;

			// Elements are matched by name alone as the reader walks the document in order,
			// whatever their nesting, except for the children consumed inside the command and
			// profile loops.
			XmlReader reader = XmlReader.Create(xmlFile);
			while(reader.Read())
			{
				if(reader.NodeType == XmlNodeType.Element)
				{
					string nodeName = reader.Name;
					
					string sData = "";
					
					if(nodeName == "modelNumber")
					{
						// ReadString returns the element's text and moves the reader past it, so
						// the outer Read continues after this element.
						modelNumber = reader.ReadString();
                        Console.Out.WriteLine("Model number = " + modelNumber);
                    }
                    else if (nodeName == "xNum")
                    {
                        xNum = reader.ReadString();
                        Console.Out.WriteLine("X number = " + xNum);
                    }
                    else if (nodeName == "partNumber")
                        partNumber = reader.ReadString();
                    else if (nodeName == "protocolVersion")
                    {
                        sData = reader.ReadString();
                        // ushort.Parse throws on text that is not a number from 0 to 65535, which
                        // ends the parse.
                        Config.protocolVersion = ushort.Parse(sData);
                    }
					else if(nodeName == "serialPort")
					{
						sData = reader.ReadString();
						// Each port element appends a "kind,value\n" line to the list that this
						// parse started empty.
						supportedPorts += "serial," + sData + "\n";
                        Console.Out.WriteLine("Serial port = " + supportedPorts);
					}
					else if(nodeName == "ipPort")
					{
						sData = reader.ReadString();
						supportedPorts += "ip," + sData + "\n";
                        Console.WriteLine("IP port = " + sData);
					}
					else if(nodeName == "kvScaling")
					{
						// The invariant culture makes a period the decimal point whatever the
						// machine's locale; the same holds for every scaling and limit below.
						kvScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        // With only a kvScaling of 2.5, both fields end at 2.5. A kvRdbkScaling
                        // element placed earlier, or a nonzero value left from a previous load, is
                        // kept instead.
                        if (kvRdbkScaling == 0)
                            kvRdbkScaling = kvScaling;
						Console.Out.WriteLine("KV scaling = " + kvScaling);
					}
					else if(nodeName == "maScaling")
					{
						maScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        if (maRdbkScaling == 0)
                            maRdbkScaling = maScaling;
                        Console.Out.WriteLine("mA scaling = " + maScaling);
                    }
                    else if (nodeName == "kvRdbkScaling")
                    {
                        kvRdbkScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("KV rdbk scaling = " + kvRdbkScaling);
                    }
                    else if (nodeName == "maRdbkScaling")
                    {
                        maRdbkScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("mA rdbk scaling = " + maRdbkScaling);
                    }
					else if(nodeName == "phScaling")
					{
						phScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("PH scaling = " + phScaling);
					}
					else if(nodeName == "fmScaling")
					{
						fmScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("FM scaling = " + fmScaling);
					}
					else if(nodeName == "tmScaling")
					{
						tmScaling = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("TM scaling = " + tmScaling);
					}
					else if(nodeName == "tmWarning")
					{
						tmWarning = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("TM warning = " + tmWarning);
					}
					else if(nodeName == "tmCritical")
					{
						tmCritical = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
                        Console.Out.WriteLine("TM critical = " + tmCritical);
					}
					else if(nodeName == "separator")
					{
						// Takes the low 8 bits of the first character; an empty element makes the
						// array index throw.
						separator = (byte)reader.ReadString().ToCharArray()[0];
					}
					else if(nodeName == "startByte")
					{
						// Parsed as hex without a 0x prefix, so "0D" gives 13 and "0x0D" throws;
						// rstart is set to the same byte here.
						start = byte.Parse(reader.ReadString(), System.Globalization.NumberStyles.HexNumber);
                        rstart = start;
                        Console.Out.WriteLine("Start byte = 0x" + start.ToString("X2"));
                    }
					else if(nodeName == "stopByte")
					{
						stop = byte.Parse(reader.ReadString(), System.Globalization.NumberStyles.HexNumber);
                        rstop = stop;
                        Console.Out.WriteLine("Stop byte = 0x" + stop.ToString("X2"));
                    }
                    else if (nodeName == "startString")
                    {
                        // With startString "A" and no responseStartString element, respStartString
                        // is also "A".
                        startString = reader.ReadString();
                        respStartString = startString;
                        Console.Out.WriteLine("Start string = " + startString);
                    }
                    else if (nodeName == "stopString")
                    {
                        stopString = reader.ReadString();
                        respStopString = stopString;
                        Console.Out.WriteLine("Stop string = " + stopString);
                    }
                    else if (nodeName == "responseStartByte")
                    {
                        // Overrides only rstart; a startByte element later in the file sets rstart
                        // back to start.
                        rstart = byte.Parse(reader.ReadString(), System.Globalization.NumberStyles.HexNumber);
                        Console.Out.WriteLine("Response Start byte = 0x" + rstart.ToString("X2"));
                    }
                    else if (nodeName == "responseStopByte")
                    {
                        rstop = byte.Parse(reader.ReadString(), System.Globalization.NumberStyles.HexNumber);
                        Console.Out.WriteLine("Response Stop byte = 0x" + rstop.ToString("X2"));
                    }
                    else if (nodeName == "responseStartString")
                    {
                        respStartString = reader.ReadString();
                        Console.Out.WriteLine("Response Start string = " + respStartString);
                    }
                    else if (nodeName == "responseStopString")
                    {
                        respStopString = reader.ReadString();
                        Console.Out.WriteLine("Response Stop string = " + respStopString);
                    }
					else if(nodeName == "kvSteps")
					{
						// Logged only; nothing is stored from it.
						Console.Out.WriteLine("kV Steps = " + reader.ReadString());
					}
                    else if (nodeName == "separatorAfterLastArg")
                    {
                        // Only "yes" in any letter case sets the flag; any other text leaves the
                        // false set at the start of Parse.
                        if (reader.ReadString().ToLower() == "yes")
                            separatorAfterLastArg = true;
                    }
                    else if (nodeName == "includeEndCharInChecksum")
                    {
                        // Only "no" in any letter case clears the flag; any other text leaves it
                        // true.
                        if (reader.ReadString().ToLower() == "no")
                            includeEndCharInChecksum = false;
                    }
                    else if (nodeName == "commandSerialFormat")
                        ParseCmdFormat(reader.ReadString(), serialFormat);
                    else if (nodeName == "commandSerialResponse")
                        ParseCmdFormat(reader.ReadString(), serialResponse);
                    else if (nodeName == "commandNetworkFormat")
                        ParseCmdFormat(reader.ReadString(), ipFormat);
                    else if (nodeName == "commandNetworkResponse")
                        ParseCmdFormat(reader.ReadString(), ipResponse);
                    else if (nodeName == "commandUSBFormat")
                        ParseCmdFormat(reader.ReadString(), usbFormat);
                    else if (nodeName == "commandUSBResponse")
                        ParseCmdFormat(reader.ReadString(), usbResponse);
					else if(nodeName == "command")
					{
                        // Reads one command's children until its end tag. The reader starts on the
                        // command start tag, which matches none of the child names and is passed
                        // by the Read at the bottom of the loop.
                        Command cmd = new Command();
						string cmdName = null;

						// nodeName is reused here for the current child's name, and the loop
						// checks the reader's own name for the closing tag.
						while(!((reader.Name == "command") && (reader.NodeType == XmlNodeType.EndElement)))
						{
							nodeName = reader.Name;
							if(nodeName == "name")
								cmdName = reader.ReadString();
							else if(nodeName == "commandID")
								cmd.commandID = int.Parse(reader.ReadString());
							else if(nodeName == "commandString")
							{
								// In either order an explicit responseString element wins, since
								// it always overwrites; without one, responseString equals
								// commandString.
								cmd.commandString = reader.ReadString();
                                if (cmd.responseString == null)
                                    cmd.responseString = cmd.commandString;
							}
							else if(nodeName == "responseString")
								cmd.responseString = reader.ReadString();
							else if(nodeName == "commandDescription")
								cmd.commandDescription = reader.ReadString();
							else if((nodeName == "arguments" || nodeName == "parameters") && !reader.IsEmptyElement)
							{
								List<Parameter> argsList = new List<Parameter>();
								while(!((reader.Name == "parameters" || reader.Name == "arguments") && (reader.NodeType == XmlNodeType.EndElement)))
								{
									if(reader.Name == "data" && reader.NodeType == XmlNodeType.Element)
									{
										Parameter param = new Parameter();
										// With no length attribute paramLen keeps its default;
										// with one that is not a valid uint, such as "-1" or
										// "abc", it becomes 0.
										string sLen = reader.GetAttribute("length");
										if(sLen != null)
										{
											uint iLen = 0;
											if(uint.TryParse(sLen, out iLen))
                                                param.paramLen = iLen;
                                            else
                                                param.paramLen = 0;
										}												
										string data = reader.ReadString();
										// The text "kV;target" gives the name "kV" and the
										// description "target"; with no ';' only the name is set,
										// and with two or more the description is left unset as
										// well.
										string[] dataparts = data.Split(";".ToCharArray());
										param.paramName = dataparts[0];
										if(dataparts.Length == 2)
                                            param.description = dataparts[1];
										
										argsList.Add(param);
									}
										
									// Moves one node per pass; a data element has already been
									// passed by its ReadString.
									reader.Read();
								}
								cmd.arguments = argsList.ToArray();
							}
							else if(nodeName == "responses" && !reader.IsEmptyElement)
							{
								List<Parameter> respList = new List<Parameter>();
								
								while(!((reader.Name == "responses") && (reader.NodeType == XmlNodeType.EndElement)))
								{
									if(reader.Name == "data" && reader.NodeType == XmlNodeType.Element)
									{
										Parameter param = new Parameter();
										string sLen = reader.GetAttribute("length");
										if(sLen != null)
										{
											uint iLen = 0;
											if(uint.TryParse(sLen, out iLen))
                                                param.paramLen = iLen;
                                            else
                                                param.paramLen = 0;
										}
										string data = reader.ReadString();
										string[] dataparts = data.Split(";".ToCharArray());
										param.paramName = dataparts[0];
										if(dataparts.Length == 2)
                                            param.description = dataparts[1];
										
										respList.Add(param);
									}
									reader.Read();
								}
								cmd.responses = respList.ToArray();
							}
							else if(nodeName == "example" && !reader.IsEmptyElement)
							{
								// Both children are optional. The args text is split on commas
								// with empty entries kept, so "1,,2" gives three entries, the
								// middle one empty.
								while(!((reader.Name == "example") && (reader.NodeType == XmlNodeType.EndElement)))
								{
									if(reader.Name == "description" && reader.NodeType == XmlNodeType.Element)
										cmd.commandExample = reader.ReadString();
									else if(reader.Name == "args" && reader.NodeType == XmlNodeType.Element)
										cmd.exampleArgs = reader.ReadString().Split(",".ToCharArray());
									
									reader.Read();
								}
							}
							reader.Read();
						}
						// Every parsed command ends with non-null argument and response arrays,
						// which SaveBinary, GenerateHTML and GenerateHTMLold index without
						// checking for null.
						if(cmd.arguments == null)
							cmd.arguments = new Parameter[] {};
						if(cmd.responses == null)
							cmd.responses = new Parameter[] {};
							
						// A command with no name child is parsed and then discarded.
						if(cmdName != null)
						{
							Console.Out.WriteLine("Parsed in command: " + cmdName + "(" + cmd.commandID + ")");
							if(cmd.arguments.Length > 0)
								Console.Out.WriteLine("\t-takes " + cmd.arguments.Length + " arguments.");
							if(cmd.responses.Length > 0)
								Console.Out.WriteLine("\t-gives " + cmd.responses.Length + " responses.");
								
							commands[cmdName] = cmd;
						}
					}
					else if(nodeName == "profile")
					{
                        // The name and steps children may come in either order. prof is created
                        // once both are known, so the KV, mA and Time lists must follow both;
                        // before that prof is null and those lists are passed over.
                        int steps = 0;
                        string profile = "";
                        SeasoningProfile prof = null;
						while(!((reader.Name == "profile") && (reader.NodeType == XmlNodeType.EndElement)))
						{
							nodeName = reader.Name;
							if(nodeName == "name")
							{
								profile = reader.ReadString();
                                if (steps > 0)
                                    prof = new SeasoningProfile(steps);
							}
                            else if (nodeName == "steps")
                            {
                                steps = int.Parse(reader.ReadString());
                                if (profile != "")
                                    prof = new SeasoningProfile(steps);
                            }
							else if(nodeName == "KV" && prof != null)
							{
								// The text is split on line feeds and entries 1 through steps are
								// read, skipping entry 0, the text before the first line break.
								// For a line break, " 10", " 20" and a final line break with steps
								// 2, this reads 10 and 20. Trim also removes indentation and a
								// trailing carriage return, and the list must give at least steps
								// + 1 pieces.
								string[] vals = reader.ReadString().Split("\n".ToCharArray());
                                for (int i = 0; i < steps; i++)
                                    prof.KV[i] = double.Parse(vals[i + 1].Trim(), CultureInfo.InvariantCulture);
								reader.Read();
							}
							else if(nodeName == "mA" && prof != null)
							{
								string[] vals = reader.ReadString().Split("\n".ToCharArray());
								for(int i = 0; i < steps; i++)
									prof.mA[i] = double.Parse(vals[i + 1].Trim(), CultureInfo.InvariantCulture);
								reader.Read();
							}
							else if(nodeName == "Time" && prof != null)
							{
								string[] vals = reader.ReadString().Split("\n".ToCharArray());
								for (int i = 0; i < steps; i++)
									prof.seconds[i] = int.Parse(vals[i + 1].Trim());
								reader.Read();
							}
							else if(nodeName == "stayOnAfterSeasoning")
							{
								string sAns = reader.ReadString();
								if(sAns.ToLower() == "yes")
									prof.stayOnAfterSeasoning = true;
							}
							reader.Read();
						}

						seasoningProfiles.Add(profile, prof);
					}
					else if(nodeName == "fault")
					{
						// The id attribute has to be read first, while the reader is still on the
						// start tag; ReadString moves it off. A missing attribute makes int.Parse
						// throw.
						int id = int.Parse(reader.GetAttribute("id"));
						string val = reader.ReadString();
						faultList[id] = val;
					}
				}
			}
			
			Console.Out.WriteLine("Parsing complete, loaded " + commands.Count + " commands!");
			reader.Close();
			
			// Always true at this point, since initialized was set at the start.
			return initialized;
		}

        /// <summary>
        /// Renders a layout as HTML text, writing angle brackets as the escaped entities. Printable
        /// bytes from '!' up to 126 appear as themselves and other bytes as a two-digit lowercase
        /// hex token. arg_count sets how many argument tokens CmdArgs emits and whether
        /// CmdSeparatorArgs shows at all. For example, parts P C s A E with start 0x02, stop 0x03,
        /// separator ',' and arg_count 2 give tokens 0x02, CMD, then ',', ARG0, ',', ARG1, then
        /// 0x03.
        /// </summary>
        public static string GenerateCommandFormatHTML(List<CmdParts> format, int arg_count = 0)
        {
            string s = "";
            // A response format shows the response start and stop bytes.
            bool response = format == serialResponse || format == ipResponse || format == usbResponse;
            byte first = response ? rstart : start;
            byte last = response ? rstop : stop;
            foreach (CmdParts part in format)
            {
                switch (part)
                {
                    case CmdParts.CmdPreamble:
                        if ((first >= (byte)'!') && (first < 127))
                            s += (char)first;
                        else
                            s += "&lt;0x" + System.Convert.ToString(first, 16).PadLeft(2, '0') + "&gt;";
                        break;
                    case CmdParts.CmdString:
                        s += "&lt;CMD&gt;";
                        break;
                    case CmdParts.CmdEnd:
                        if ((last >= (byte)'!') && (last < 127))
                            s += (char)last;
                        else
                            s += "&lt;0x" + System.Convert.ToString(last, 16).PadLeft(2, '0') + "&gt;";
                        break;
                    case CmdParts.CmdSeparator:
                        if (separator == 0x20)
                            s += "&lt;SPACE&gt;";
                        else if ((separator >= (byte)'!') && (separator < 127))
                            s += (char)separator;
                        else
                            s += "&lt;0x" + System.Convert.ToString(separator, 16).PadLeft(2, '0') + "&gt;";
                        break;
                    case CmdParts.CmdSeparatorArgs:
                        if (arg_count > 0)
                        {
                            if (separator == 0x20)
                                s += "&nbsp;";
                            else if ((separator >= (byte)'!') && (separator < 127))
                                s += (char)separator;
                            else
                                s += "&lt;0x" + System.Convert.ToString(separator, 16).PadLeft(2, '0') + "&gt;";
                        }
                        break;
                    case CmdParts.CmdArgs:
                        if (arg_count > 0)
                        {
                            for (int n = 0; n < arg_count; n++)
                            {
                                // A single argument gets the unnumbered ARG token, which
                                // GenerateHTML later replaces with that argument's name; two or
                                // more are numbered from 0.
                                s += (arg_count == 1) ? "&lt;ARG&gt;" : "&lt;ARG" + n + "&gt;";
                                // With 3 arguments, 2 separators are emitted when
                                // separatorAfterLastArg is false and 3 when it is true.
                                if ((n < arg_count - 1) || separatorAfterLastArg)
                                {
                                    if (separator == 0x20)
                                        s += "&nbsp;";
                                    else if ((separator >= (byte)'!') && (separator < 127))
                                        s += (char)separator;
                                    else
                                        s += "&lt;0x" + System.Convert.ToString(separator, 16).PadLeft(2, '0') + "&gt;";
                                }
                            }
                        }
                        break;
                    case CmdParts.CmdIntegrity:
                        s += "&lt;CSUM&gt;";
                        break;
                    case CmdParts.CmdCarriageReturn:
                        s += "&lt;CR&gt;";
                        break;
                    case CmdParts.CmdNewline:
                        s += "&lt;LF&gt;";
                        break;
                }
            }
            return s;
        }

        /// <summary>
        /// Writes the manual to path by streaming four template files in order: header, table of
        /// contents, the command template once per command, then footer. Each output line is one
        /// template line with its placeholders filled from the current command and the static
        /// fields. templateStep moves on when a reader reaches its end, and the command template is
        /// rewound for every further command. Template paths are relative to the working directory.
        /// </summary>
        public static void GenerateHTML(string path)
        {
            StreamWriter output = new StreamWriter(path);
            output.AutoFlush = true;

            int templateStep = 0;
            StreamReader headerReader = new StreamReader(".\\Documentation\\doc_header.template");
            StreamReader tocReader = new StreamReader(".\\Documentation\\doc_toc.template");
            StreamReader cmdReader = new StreamReader(".\\Documentation\\doc_cmds.template");
            StreamReader footerReader = new StreamReader(".\\Documentation\\doc_footer.template");

            // This MoveNext places the enumerator on the first command, since Value is read before
            // any later MoveNext; commands must hold at least one entry by the time step 2 is
            // reached.
            IDictionaryEnumerator cmdEnum = (IDictionaryEnumerator)commands.GetEnumerator();
            cmdEnum.MoveNext();
            string line = "";
            while (templateStep < 4)
            {
                // The command is taken before the step can advance, so each template's last line
                // is still filled with the command of the step it was read in.
                Command cmd = new Command();
                string cmdName = "";
                if (templateStep == 2)
                {
                    cmd = (Command)cmdEnum.Value;
                    cmdName = (string)cmdEnum.Key;
                }

                switch (templateStep)
                {
                    case 0:
                        line = headerReader.ReadLine();
                        // EndOfStream is tested after ReadLine, so the last line is still written
                        // before the step moves on; each template needs at least one line, since a
                        // null line cannot be scanned.
                        if (headerReader.EndOfStream)
                        {
                            headerReader.Close();
                            templateStep++;
                        }
                        break;
                    case 1:
                        line = tocReader.ReadLine();
                        if (tocReader.EndOfStream)
                        {
                            tocReader.Close();
                            templateStep++;
                        }
                        break;
                    case 2:
                        line = cmdReader.ReadLine();
                        if (cmdReader.EndOfStream)
                        {
                            // Rewinding takes both calls: seeking only the base stream would leave
                            // lines already buffered in the StreamReader to be read before the
                            // restart.
                            if (cmdEnum.MoveNext())
                            {
                                cmdReader.BaseStream.Seek(0, SeekOrigin.Begin);
                                cmdReader.DiscardBufferedData();
                            }
                            else
                            {
                                cmdReader.Close();
                                templateStep++;
                            }
                        }
                        break;
                    case 3:
                        line = footerReader.ReadLine();
                        if (footerReader.EndOfStream)
                        {
                            footerReader.Close();
                            templateStep++;
                        }
                        break;
                }

                int start_index = 0;
                int end_index = 0;

                // Each pass takes the text from the first '%' to the next one, inclusive, and
                // Replace changes every copy of it in the line, so the next pass starts again at
                // the first remaining '%'. For "%CMD_NAME% (%CMD_ID%)" the first pass fills the
                // name and the second the ID. Text put in by a replacement is scanned too, so a
                // '%' inside a description is read as the start of a placeholder.
                if (line.Contains("%"))
                {
                    while ((start_index >= 0) && (end_index >= 0))
                    {
                        start_index = line.IndexOf("%");
                        end_index = line.IndexOf("%", start_index + 1);
                        if ((start_index >= 0) && (end_index >= 0))
                        {
                            string placeholder = line.Substring(start_index, end_index - start_index + 1);
                            switch (placeholder)
                            {
                                case "%TITLE%":
                                    line = line.Replace(placeholder, modelNumber + " Command Reference Manual");
                                    break;

                                case "%CMD_ID%":
                                    line = line.Replace(placeholder, cmd.commandID.ToString());
                                    break;

                                case "%CMD_NAME%":
                                    line = line.Replace(placeholder, cmdName);
                                    break;

                                case "%CMD_DESC%":
                                    line = line.Replace(placeholder, cmd.commandDescription);
                                    break;

                                case "%CMD_SYNTAX%":
                                    // The unnumbered ARG token exists only when the command has
                                    // exactly one argument, so only then is it replaced by the
                                    // argument's name; with more, the numbered tokens stay. The
                                    // CMD token is replaced last, inside the font wrapper, by the
                                    // command string.
                                    string s = Config.GenerateCommandFormatHTML(Config.serialFormat, cmd.arguments.Length);
                                    if (cmd.arguments.Length > 0)
                                        s = s.Replace("&lt;ARG&gt;", "&lt;" + cmd.arguments[0].paramName + "&gt;");
                                    string syntaxstr = "<font face=\"Courier New\">" + s + "</font>";
                                    line = line.Replace(placeholder, syntaxstr.Replace("&lt;CMD&gt;", cmd.commandString));
                                    break;

                                case "%CMD_ARGS%":
                                    string argstr = "This command doesn't take any arguments.";
                                    if (cmd.arguments.Length > 0)
                                    {
                                        argstr = "";
                                        foreach (Parameter p in cmd.arguments)
                                            argstr += "&lt;" + p.paramName + "&gt; = " + p.description + "<br>\r\n";
                                    }
                                    line = line.Replace(placeholder, argstr);
                                    break;

                                case "%CMD_RESP%":
                                    string s2 = Config.GenerateCommandFormatHTML(Config.serialResponse, cmd.responses.Length);
                                    if (cmd.responses.Length > 0)
                                        s2 = s2.Replace("&lt;ARG&gt;", "&lt;" + cmd.responses[0].paramName + "&gt;");
                                    line = line.Replace(placeholder, "<font face=\"Courier New\">" + s2 + "</font>");
                                    break;

                                case "%CMD_RESP_ARGS%":
                                    string respstr = "This command doesn't respond with any arguments.";
                                    if (cmd.responses.Length > 0)
                                    {
                                        respstr = "";
                                        foreach (Parameter p in cmd.responses)
                                            respstr += "&lt;" + p.paramName + "&gt; = " + p.description + "<br>\r\n";
                                    }
                                    line = line.Replace(placeholder, respstr);
                                    break;

                                case "%CMD_EX_DESC%":
                                    line = line.Replace(placeholder, cmd.commandExample);
                                    break;

                                case "%CMD_EXAMPLE%":
                                    byte[] outbuf = new byte[128];
                                    // A command without an example gets an empty argument array,
                                    // which also stays on the command object.
                                    if (cmd.exampleArgs == null)
                                        cmd.exampleArgs = new string[] { };
                                    // BuildCommand fills outbuf from the command and its example
                                    // arguments in the serial layout; the count it returns is how
                                    // many bytes are copied into the page, one char per byte.
                                    int outlen = Comms.BuildCommand(cmd, cmd.exampleArgs, outbuf, Config.serialFormat);
                                    string outstr = "";
                                    for (int i = 0; i < outlen; i++)
                                        outstr += (char)outbuf[i];
                                    line = line.Replace(placeholder, outstr);
                                    break;

                                // A literal percent sign is held as NUL until every placeholder
                                // is resolved, so it cannot pair with the next one.
                                case "%%":
                                    line = line.Replace(placeholder, "\0");
                                    break;

                                case "%CMD_LIST_SERIAL%":
                                    // The list items are written straight to the output here, and
                                    // line is cleared, which drops the rest of this template line
                                    // and ends the scan; an empty line then follows the list.
                                    foreach (Command command in Config.commands.Values)
                                        output.WriteLine("<li value=\"" + command.commandID.ToString() + "\">" + command.commandString + "</li>");
                                    line = "";
                                    break;
                                    
                                default:
                                    // Any other pair throws and stops the manual, including a lone
                                    // '%' paired with a later one, as in "50% and 60%", so a
                                    // literal percent sign must be written as "%%".
                                    throw new Exception("Invalid placeholder: " + placeholder);
                                
                            }
                        }
                    }
                    line = line.Replace("\0", "%");
                }
                output.WriteLine(line);
            }
            output.Close();
        }

        /// <summary>
        /// Writes a simpler manual without templates: the command and response layouts, each shown
        /// with no arguments and with the largest argument count among the commands, then one
        /// section per command with its name, description, ID, string, and each argument and
        /// response with its description.
        /// </summary>
        public static void GenerateHTMLold(string path)
        {
            StreamWriter output = new StreamWriter(path);
            output.AutoFlush = true;
            output.WriteLine("<html>\r\n<head><title>Command Set</title></head>\r\n<body>");

            output.WriteLine("<h1>Command format</h1>");
            int argcnt = 0;

            foreach (Command cmd in Config.commands.Values)
            {
                // With commands taking 0, 2 and 1 arguments, argcnt ends at 2, so the example
                // shows the tokens ARG0 and ARG1.
                if (cmd.arguments.Length > argcnt)
                    argcnt = cmd.arguments.Length;
            }

            
            output.WriteLine("Command without arguments:<br>&nbsp;&nbsp;&nbsp;<font face=\"Courier New\">" + GenerateCommandFormatHTML(Config.serialFormat, 0) + "</font><br>");
            output.WriteLine("Command with arguments:<br>&nbsp;&nbsp;&nbsp;<font face=\"Courier New\">" + GenerateCommandFormatHTML(Config.serialFormat, argcnt) + "</font><br>");

            if (Config.serialResponse != null)
            {
                output.WriteLine("<h1>Response format</h1>");

                argcnt = 0;
                foreach (Command cmd in Config.commands.Values)
                {
                    if (cmd.responses.Length > argcnt)
                        argcnt = cmd.responses.Length;
                }

                output.WriteLine("Response without arguments:<br>&nbsp;&nbsp;&nbsp;<font face=\"Courier New\">" + GenerateCommandFormatHTML(Config.serialResponse, 0) + "</font><br>");
                output.WriteLine("Response with arguments:<br>&nbsp;&nbsp;&nbsp;<font face=\"Courier New\">" + GenerateCommandFormatHTML(Config.serialResponse, argcnt) + "</font><br>");
            }


            foreach (string cmdName in Config.commands.Keys)
            {
                Command cmd = Config.commands[cmdName];
                output.WriteLine("<hr>\r\n");
                output.WriteLine("<b>Command name:</b>&nbsp;" + cmdName + "<br>");
                output.WriteLine("<b>Command description:</b>&nbsp;" + cmd.commandDescription + "<br>");
                output.WriteLine("<b>Command ID:</b>&nbsp;" + cmd.commandID.ToString() + "<br>");
                output.WriteLine("<b>Command string:</b>&nbsp;" + cmd.commandString + "<br>");
                output.WriteLine("<b>Argument count:</b>&nbsp;" + cmd.arguments.Length.ToString() + "<br>");
                if (cmd.arguments.Length > 0)
                {
                    output.WriteLine("<ul>");
                    foreach (Parameter param in cmd.arguments)
                    {
                        string line = "<li><u>" + param.paramName;
                        // Parameters from LoadBinary always carry a description, empty or not, so
                        // for them this branch is always taken and an empty description still
                        // prints the colon.
                        if (param.description != null)
                            line += ":</u>&nbsp;" + param.description + "</li>";
                        else
                            line += "</u></li>";
                        output.WriteLine(line);
                    }
                    output.WriteLine("</ul>");
                }

                output.WriteLine("<b>Response count:</b>&nbsp;" + cmd.responses.Length.ToString() + "<br>");
                if (cmd.responses.Length > 0)
                {
                    output.WriteLine("<ul>");
                    foreach (Parameter param in cmd.responses)
                    {
                        string line = "<li><u>" + param.paramName;
                        if (param.description != null)
                            line += ":</u>&nbsp;" + param.description + "</li>";
                        else
                            line += "</u></li>";
                        output.WriteLine(line);
                    }
                    output.WriteLine("</ul>");
                }
            }

            output.WriteLine("</body>\r\n</html>");
            output.Close();
        }
		
		/// <summary>
		/// Writes the current configuration to path as the binary image LoadBinary reads: magic
		/// bytes, identifiers, scalings, framing, commands, seasoning profiles, format layouts,
		/// faults and ports, then a two-byte checksum. Bytes are staged in outbuff and written in
		/// blocks; each block is added into the 16-bit running checksum and its size into length
		/// before bytenum is reset. Strings are stored one byte per char, low 8 bits only, each
		/// ended by a 0 byte, and 16-bit integers are big-endian.
		/// </summary>
		public static void SaveBinary(string path)
		{
			Stream ostr = File.Create(path);
			BinaryWriter binaryWriter = new BinaryWriter(ostr);

            byte[] outbuff = new byte[768]; // Buffer for output data blocks
            ushort length = 0;
            ushort checksum = 0;
            ushort bytenum = 0;
            outbuff[bytenum++] = 0xCD; // Save magic numbers that verify this
            outbuff[bytenum++] = 0xCB; // file is legit.

            int c;

            // XML model number
            foreach (char modelchr in modelNumber)
                outbuff[bytenum++] = (byte)modelchr;
            outbuff[bytenum++] = 0; // Terminates string

            // Misc statics
            outbuff[bytenum++] = (byte)((ushort.Parse(xNum) & 0xFF00) >> 8);
            // xNum is parsed and split high byte first, so "4126", which is 0x101E, is written as
            // 0x10 then 0x1E.
            outbuff[bytenum++] = (byte)(ushort.Parse(xNum) & 0x00FF);
            // These two bytes, 0 and 8, are what LoadBinary reads as statsLen; 8 meets every
            // threshold it tests, 3 through 8, so every optional field written here is also read
            // back.
            outbuff[bytenum++] = 0;
            outbuff[bytenum++] = 8;

            foreach (char pnchr in partNumber)
                outbuff[bytenum++] = (byte)pnchr;
            outbuff[bytenum++] = 0; // Terminates string

            outbuff[bytenum++] = (byte)((protocolVersion & 0xFF00) >> 8);
            outbuff[bytenum++] = (byte)(protocolVersion & 0x00FF);

            // Every later block repeats this step, so checksum ends as the wrapping sum of all
            // bytes before the checksum and length as their count.
            binaryWriter.Write(outbuff, 0, bytenum);
            for (c = 0; c < bytenum; c++)
                checksum += outbuff[c];
            length += bytenum;
            bytenum = 0;

            // Scalings
			byte[] doublebytes = BitConverter.GetBytes(kvScaling);
			// BitConverter gives the 8 bytes in this machine's byte order, and LoadBinary decodes
			// them with BitConverter as well, so writer and reader must share that order.
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;
			doublebytes = BitConverter.GetBytes(kvRdbkScaling);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

			doublebytes = BitConverter.GetBytes(maScaling);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;
            doublebytes = BitConverter.GetBytes(maRdbkScaling);
            foreach (byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

			doublebytes = BitConverter.GetBytes(phScaling);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

			doublebytes = BitConverter.GetBytes(fmScaling);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

			doublebytes = BitConverter.GetBytes(tmScaling);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

            binaryWriter.Write(outbuff, 0, bytenum);
            for (c = 0; c < bytenum; c++)
                checksum += outbuff[c];
            length += bytenum;
            bytenum = 0;

			doublebytes = BitConverter.GetBytes(tmWarning);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

			doublebytes = BitConverter.GetBytes(tmCritical);
			foreach(byte doublebyte in doublebytes)
                outbuff[bytenum++] = doublebyte;

            // Command overhead definitions
            outbuff[bytenum++] = separator;
            // Framing bytes, then the four framing strings; a null string is written as just its
            // terminating 0.
            outbuff[bytenum++] = start;
            outbuff[bytenum++] = stop;
            outbuff[bytenum++] = rstart;
            outbuff[bytenum++] = rstop;
            if (startString != null)
            {
                foreach (char c_ in startString)
                    outbuff[bytenum++] = (byte)c_;
            }
            outbuff[bytenum++] = 0;
            if (stopString != null)
            {
                foreach (char c_ in stopString)
                    outbuff[bytenum++] = (byte)c_;
            }
            outbuff[bytenum++] = 0;

            if (respStartString != null)
            {
                foreach (char c_ in respStartString)
                    outbuff[bytenum++] = (byte)c_;
            }
            outbuff[bytenum++] = 0;
            if (respStopString != null)
            {
                foreach (char c_ in respStopString)
                    outbuff[bytenum++] = (byte)c_;
            }
            outbuff[bytenum++] = 0;

            if (separatorAfterLastArg)
                outbuff[bytenum++] = 0x01;
            else
                outbuff[bytenum++] = 0x00;

            if (includeEndCharInChecksum)
                outbuff[bytenum++] = 0x01;
            else
                outbuff[bytenum++] = 0x00;

            binaryWriter.Write(outbuff, 0, bytenum);
            for (c = 0; c < bytenum; c++)
                checksum += outbuff[c];
            length += bytenum;
            bytenum = 0;

            // Commands
            outbuff[bytenum++] = (byte)commands.Count; // Write number of commands

            // Loop through all commands
            foreach(string cmdName in commands.Keys)
            {
                // The command count byte written above keeps only the low 8 bits of Count and
                // stays in outbuff until the first command's block is written. commandID is stored
                // as one byte, and commandString, responseString and commandDescription are read
                // without a null check, so each command needs all three set.
                Command cmd = commands[cmdName];

                // Write command name
                foreach (char c_ in cmdName)
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;

                // Write command ID
                outbuff[bytenum++] = (byte)cmd.commandID;

                // Write command string
                foreach (char c_ in cmd.commandString)
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;

                // Write response string
                foreach (char c_ in cmd.responseString)
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;

                // Write description
                foreach (char c_ in cmd.commandDescription)
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;

                // Write argument count
                outbuff[bytenum++] = (byte)cmd.arguments.Length;

                // Write response count
                outbuff[bytenum++] = (byte)cmd.responses.Length;

                // Write arguments
                foreach (Parameter param in cmd.arguments)
                {
                    foreach (char c_ in param.paramName)
                        outbuff[bytenum++] = (byte)c_;
                    outbuff[bytenum++] = 0;

                    string paramdesc = param.description;
                    if(paramdesc != null)
                    {
                        foreach (char c_ in paramdesc)
                            outbuff[bytenum++] = (byte)c_;
                    }
                    outbuff[bytenum++] = 0;

                    // paramLen keeps only its low 8 bits, so a length of 300 is stored as 44.
                    outbuff[bytenum++] = (byte)param.paramLen;
                }

                // Write responses
                foreach (Parameter param in cmd.responses)
                {
                    foreach (char c_ in param.paramName)
                        outbuff[bytenum++] = (byte)c_;
                    outbuff[bytenum++] = 0;

                    string paramdesc = param.description;
                    if (paramdesc != null)
                    {
                        foreach (char c_ in paramdesc)
                            outbuff[bytenum++] = (byte)c_;
                    }
                    outbuff[bytenum++] = 0;

                    outbuff[bytenum++] = (byte)param.paramLen;
                }

                // The example text and arguments appended after this write stay in outbuff and go
                // out with the next command's block, or with the first seasoning block after the
                // last command, so file order still matches the order of appending.
                binaryWriter.Write(outbuff, 0, bytenum);
                for (c = 0; c < bytenum; c++)
                    checksum += outbuff[c];
                length += bytenum;
                bytenum = 0;

                // Write example string
                if (cmd.commandExample != null)
                {
                    foreach (char c_ in cmd.commandExample)
                        outbuff[bytenum++] = (byte)c_;
                }
                outbuff[bytenum++] = 0;

                // Write example arguments
                if (cmd.exampleArgs != null)
                {
                    foreach (string str in cmd.exampleArgs)
                    {
                        foreach (char c_ in str)
                            outbuff[bytenum++] = (byte)c_;
                        // Every example argument is followed by a comma, including the last one,
                        // so "a,b" is stored as "a,b,". The reader drops the empty entry after it.
                        outbuff[bytenum++] = (byte)',';
                    }
                }
                outbuff[bytenum++] = 0;

            }


            // Seasoning Profiles
            outbuff[bytenum++] = (byte)seasoningProfiles.Count;
            // Profiles follow the commands, after a count byte; each holds its name, a steps byte,
            // steps kV values, steps mA values, steps times and one flag byte.
            foreach (string name in seasoningProfiles.Keys)
            {
                SeasoningProfile seasoning = seasoningProfiles[name];
                
                // Write profile name
                foreach (char c_ in name)
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;

                // LoadBinary reads exactly steps values from each list, so the KV, mA and seconds
                // arrays must each hold steps entries.
                outbuff[bytenum++] = (byte)seasoning.steps;

                foreach (double kv in seasoning.KV)
                {
                    // Seasoning kV and mA are stored as unsigned 16-bit hundredths, rounded to the
                    // nearest. For example, 0.29 becomes 29, which is read back as 0.29. Values of
                    // 655.36 or more, or negative values, do not fit in 16 bits and will not read
                    // back as the original.
                    ushort val = (ushort)Math.Round(kv * 100);
                    outbuff[bytenum++] = (byte)((val & 0xFF00) >> 8);
                    outbuff[bytenum++] = (byte)(val & 0x00FF);
                }
                foreach (double mA in seasoning.mA)
                {
                    ushort val = (ushort)Math.Round(mA * 100);
                    outbuff[bytenum++] = (byte)((val & 0xFF00) >> 8);
                    outbuff[bytenum++] = (byte)(val & 0x00FF);
                }
                foreach (int sec in seasoning.seconds)
                {
                    // Only the low 16 bits of each time survive, so 70000 seconds is stored as
                    // 4464.
                    ushort val = (ushort)(sec);
                    outbuff[bytenum++] = (byte)((val & 0xFF00) >> 8);
                    outbuff[bytenum++] = (byte)(val & 0x00FF);
                }
                if (seasoning.stayOnAfterSeasoning)
                    outbuff[bytenum++] = 0x01;
                else
                    outbuff[bytenum++] = 0x00;

                binaryWriter.Write(outbuff, 0, bytenum);
                for (c = 0; c < bytenum; c++)
                    checksum += outbuff[c];
                length += bytenum;
                bytenum = 0;
            }

            // Command Formatting Data
            outbuff[bytenum++] = (byte)Config.serialFormat.Count;
            // Six layouts follow in a fixed order, serial, serial response, ip, ip response, usb,
            // usb response, each as a count byte followed by one byte per CmdParts value.
            foreach (CmdParts cmdPart in Config.serialFormat)
                outbuff[bytenum++] = (byte)cmdPart;
            outbuff[bytenum++] = (byte)Config.serialResponse.Count;
            foreach (CmdParts cmdPart in Config.serialResponse)
                outbuff[bytenum++] = (byte)cmdPart;
            outbuff[bytenum++] = (byte)Config.ipFormat.Count;
            foreach (CmdParts cmdPart in Config.ipFormat)
                outbuff[bytenum++] = (byte)cmdPart;
            outbuff[bytenum++] = (byte)Config.ipResponse.Count;
            foreach (CmdParts cmdPart in Config.ipResponse)
                outbuff[bytenum++] = (byte)cmdPart;
            outbuff[bytenum++] = (byte)Config.usbFormat.Count;
            foreach (CmdParts cmdPart in Config.usbFormat)
                outbuff[bytenum++] = (byte)cmdPart;
            outbuff[bytenum++] = (byte)Config.usbResponse.Count;
            foreach (CmdParts cmdPart in Config.usbResponse)
                outbuff[bytenum++] = (byte)cmdPart;
            
            binaryWriter.Write(outbuff, 0, bytenum);
            for (c = 0; c < bytenum; c++)
                checksum += outbuff[c];
            length += bytenum;
            bytenum = 0;
            
            // Misc. config data
            outbuff[bytenum++] = (byte)faultList.Count;
            // Each fault is its id as one byte followed by its 0-terminated text.
            foreach (int key in faultList.Keys)
            {
                outbuff[bytenum++] = (byte)key;
                foreach (char c_ in faultList[key])
                    outbuff[bytenum++] = (byte)c_;
                outbuff[bytenum++] = 0;
            }
            // supportedPorts is built by appending in Parse, which starts it empty.
            foreach (char c_ in supportedPorts)
                outbuff[bytenum++] = (byte)c_;
            outbuff[bytenum++] = 0;

            binaryWriter.Write(outbuff, 0, bytenum);
            for (c = 0; c < bytenum; c++)
                checksum += outbuff[c];
            length += bytenum;
            bytenum = 0;

            // If the bytes sum to 0x1234 and there are 0x0100 of them, the stored value is 0x1334.
            // LoadBinary computes the same value from the file, keeping only the low 16 bits of
            // the size just as length does here.
            checksum = (ushort)(checksum ^ length);

            // The start of outbuff is reused to hold the checksum, high byte first, as the last
            // two bytes of the file.
            outbuff[0] = (byte)((checksum & 0xFF00) >> 8);
            outbuff[1] = (byte)(checksum & 0x00FF);

            binaryWriter.Write(outbuff, 0, 2);
			binaryWriter.Flush();
			binaryWriter.Close();
        }

		/// <summary>
		/// Reads an image written by SaveBinary back into the static fields and returns true, or
		/// false when the checksum or the magic bytes do not match or decoding throws. The tables,
		/// format lists, framing strings and flags are reset before the check, and on a decoding
		/// error the fields already read keep their new values. statsLen decides which optional
		/// fields are present: part number from 3, USB layouts from 4, response bytes from 5,
		/// includeEndCharInChecksum from 6, strings, response strings and lengths from 7, readback
		/// scalings from 8.
		/// </summary>
		public static bool LoadBinary(string path)
		{
			initialized = true;
			commands = new Dictionary<string, Command>();
			seasoningProfiles = new Dictionary<string, SeasoningProfile>();
			faultList = new Dictionary<int, string>();
            serialFormat = new List<CmdParts>();
            serialResponse = new List<CmdParts>();
            ipFormat = new List<CmdParts>();
            ipResponse = new List<CmdParts>();
            usbFormat = new List<CmdParts>();
            usbResponse = new List<CmdParts>();
            startString = stopString = respStartString = respStopString = null;

            separatorAfterLastArg = false;
            includeEndCharInChecksum = true;

			byte[] binData = File.ReadAllBytes(path);

            ushort checksum = 0;
            ushort declaredSum = 0;
            int i = 0;
            // Recomputes the sum SaveBinary built, over every byte except the last two.
            for (; i < binData.Length - 2; i++)
            {
                checksum += binData[i];
            }
            checksum = (ushort)(checksum ^ (binData.Length - 2));

            // The stored checksum is read high byte first, matching SaveBinary.
            declaredSum += (ushort)(binData[binData.Length - 2] << 8);
            declaredSum += binData[binData.Length - 1];


			// Both the sum and the magic bytes must match before any field is decoded.
			if((checksum == declaredSum) && (binData[0] == 0xCD && binData[1] == 0xCB))
			{
                try
                {
                    modelNumber = "";
                    int pos = 2;
                    // Every string is read this way: bytes up to the 0 terminator, each turned
                    // into one char, after which pos steps past the terminator.
                    while (binData[pos] != 0)
                        modelNumber += (char)binData[pos++];
                    pos++;

                    // C# evaluates operands left to right, so the first pos++ reads the high byte
                    // and the second the low byte.
                    ushort temp = (ushort)((binData[pos++] << 8) + (binData[pos++]));
                    // The number comes back as decimal text, so an XML value "0412" is reloaded as
                    // "412".
                    xNum = temp.ToString();
                    // This is the 0 and 8 pair SaveBinary writes; the thresholds tested below are
                    // all compared against it.
                    ushort statsLen = (ushort)((binData[pos++] << 8) + (binData[pos++]));
                    if (statsLen >= 3)
                    {
                        partNumber = "";
                        while (binData[pos] != 0)
                            partNumber += (char)binData[pos++];
                        pos++;
                    }
                    else
                        partNumber = "N/A";

                    // protocolVersion is always present, right after the part number or, when
                    // statsLen is below 3, right after statsLen.
                    protocolVersion = (ushort)((binData[pos++] << 8) + (binData[pos++]));

                    kvScaling = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    // Without the readback field, kvRdbkScaling takes the kvScaling just read, and
                    // maRdbkScaling below is handled the same way.
                    if (statsLen >= 8)
                    {
                        kvRdbkScaling = BitConverter.ToDouble(binData, pos);
                        pos += sizeof(double);
                    }
                    else
                        kvRdbkScaling = kvScaling;
                    maScaling = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    if (statsLen >= 8)
                    {
                        maRdbkScaling = BitConverter.ToDouble(binData, pos);
                        pos += sizeof(double);
                    }
                    else
                        maRdbkScaling = maScaling;
                    phScaling = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    fmScaling = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    tmScaling = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    tmWarning = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);
                    tmCritical = BitConverter.ToDouble(binData, pos);
                    pos += sizeof(double);

                    separator = binData[pos++];
                    start = binData[pos++];
                    stop = binData[pos++];

                    // Below 5 no response bytes are stored and responses use the command framing
                    // bytes.
                    if (statsLen >= 5)
                    {
                        rstart = binData[pos++];
                        rstop = binData[pos++];
                    }
                    else
                    {
                        rstart = start;
                        rstop = stop;
                    }

                    string sTemp;
                    // An empty stored string leaves the field null, as it was reset above, instead
                    // of setting it to "". This is needed because SaveBinary writes a null string
                    // as an empty one.
                    if (statsLen >= 7)
                    {
                        sTemp = "";
                        while (binData[pos] != 0)
                            sTemp += (char)binData[pos++];
                        if (sTemp.Length > 0)
                            startString = sTemp;
                        pos++;

                        sTemp = "";
                        while (binData[pos] != 0)
                            sTemp += (char)binData[pos++];
                        if (sTemp.Length > 0)
                            stopString = sTemp;
                        pos++;

                        sTemp = "";
                        while (binData[pos] != 0)
                            sTemp += (char)binData[pos++];
                        if (sTemp.Length > 0)
                            respStartString = sTemp;
                        pos++;

                        sTemp = "";
                        while (binData[pos] != 0)
                            sTemp += (char)binData[pos++];
                        if (sTemp.Length > 0)
                            respStopString = sTemp;
                        pos++;
                    }

                    // This byte is always present; only the value 1 sets the flag, any other value
                    // leaves it false.
                    if (binData[pos++] == 0x01)
                        separatorAfterLastArg = true;

                    // Only a stored 0 clears the flag, and below 6 the byte is absent and the flag
                    // stays true.
                    if (statsLen >= 6)
                    {
                        if (binData[pos++] == 0x00)
                            includeEndCharInChecksum = false;
                    }


                    temp = binData[pos++];
                    commands.Clear();
                    Command c = null;
                    for(i = 0; i < temp; i++ )
                    {
                        c = new Command();
                        string name = "";
                        while (binData[pos] != 0)
                            name += (char)binData[pos++];
                        pos++;
                        // The ID is a single byte, so it always reads back as 0 to 255.
                        c.commandID = binData[pos++];

                        c.commandString = "";
                        while (binData[pos] != 0)
                            c.commandString += (char)binData[pos++];
                        pos++;

                        // Below 7 no response string is stored, and it is set equal to the command
                        // string.
                        if (statsLen >= 7)
                        {
                            c.responseString = "";
                            while (binData[pos] != 0)
                                c.responseString += (char)binData[pos++];
                            pos++;
                        }
                        else
                            c.responseString = c.commandString;

                        c.commandDescription = "";
                        while (binData[pos] != 0)
                            c.commandDescription += (char)binData[pos++];
                        pos++;

                        // The two count bytes are read before any argument, so both arrays are
                        // sized before their entries are filled.
                        c.arguments = new Parameter[binData[pos++]];
                        c.responses = new Parameter[binData[pos++]];

                        int t = 0;
                        Parameter param;
                        for (; t < c.arguments.Length; t++)
                        {
                            param = new Parameter();
                            param.paramName = "";
                            while (binData[pos] != 0)
                                param.paramName += (char)binData[pos++];
                            pos++;

                            // A description is always set here, empty when none was stored,
                            // instead of being left null.
                            param.description = "";
                            while (binData[pos] != 0)
                                param.description += (char)binData[pos++];
                            pos++;

                            // Below 7 no length byte is stored and paramLen keeps its default.
                            if (statsLen >= 7)
                            {
                                param.paramLen = binData[pos++];
                            }
                            c.arguments[t] = param;
                        }
                        for (t = 0; t < c.responses.Length; t++)
                        {
                            param = new Parameter();
                            param.paramName = "";
                            while (binData[pos] != 0)
                                param.paramName += (char)binData[pos++];
                            pos++;

                            param.description = "";
                            while (binData[pos] != 0)
                                param.description += (char)binData[pos++];
                            pos++;

                            if (statsLen >= 7)
                            {
                                param.paramLen = binData[pos++];
                            }
                            c.responses[t] = param;
                        }

                        c.commandExample = "";
                        while (binData[pos] != 0)
                            c.commandExample += (char)binData[pos++];
                        pos++;

                        string exampleArgs = "";
                        while (binData[pos] != 0)
                            exampleArgs += (char)binData[pos++];
                        pos++;

                        // Empty entries, from the comma SaveBinary writes after each argument or from
                        // an empty list, are dropped, so the array holds the example's arguments.
                        c.exampleArgs = exampleArgs.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // Add throws on a repeated name, and the catch turns that into a false
                        // result.
                        commands.Add(name, c);
                    }

                    // SEASONING PROFILES

                    seasoningProfiles.Clear();
                    SeasoningProfile sp = null;
                    temp = binData[pos++];
                    for (i = 0; i < temp; i++)
                    {
                        string name = "";
                        while (binData[pos] != 0)
                            name += (char)binData[pos++];
                        pos++;

                        // The steps byte sizes the profile and fixes how many 16-bit values are
                        // read for each of the three lists.
                        int steps = binData[pos++];
                        sp = new SeasoningProfile(steps);

                        int t = 0;
                        ushort val;
                        for (; t < steps; t++)
                        {
                            val = (ushort)(binData[pos++] << 8);
                            val += (binData[pos++]);
                            sp.KV[t] = (double)val / 100;
                        }
                        for (t = 0; t < steps; t++)
                        {
                            val = (ushort)(binData[pos++] << 8);
                            val += (binData[pos++]);
                            sp.mA[t] = (double)val / 100;
                        }
                        for (t = 0; t < steps; t++)
                        {
                            val = (ushort)(binData[pos++] << 8);
                            val += (binData[pos++]);
                            // Times come back as whole seconds from 0 to 65535.
                            sp.seconds[t] = val;
                        }
                        
                        if (binData[pos++] == 0x01)
                            sp.stayOnAfterSeasoning = true;
                        
                        // As with commands, a repeated profile name throws from Add and makes the
                        // load return false.
                        seasoningProfiles.Add(name, sp);
                    }

                    // CMD FORMAT

                    temp = binData[pos++];
                    // Each byte is cast straight to CmdParts, in the same list order SaveBinary
                    // wrote.
                    for (i = 0; i < temp; i++)
                        serialFormat.Add((CmdParts)binData[pos++]);
                    temp = binData[pos++];
                    for (i = 0; i < temp; i++)
                        serialResponse.Add((CmdParts)binData[pos++]);
                    temp = binData[pos++];
                    for (i = 0; i < temp; i++)
                        ipFormat.Add((CmdParts)binData[pos++]);
                    temp = binData[pos++];
                    for (i = 0; i < temp; i++)
                        ipResponse.Add((CmdParts)binData[pos++]);
                    // Below 4 no USB layouts are stored and both USB lists stay empty.
                    if (statsLen >= 4)
                    {
                        temp = binData[pos++];
                        for (i = 0; i < temp; i++)
                            usbFormat.Add((CmdParts)binData[pos++]);
                        temp = binData[pos++];
                        for (i = 0; i < temp; i++)
                            usbResponse.Add((CmdParts)binData[pos++]);
                    }
                    

                    // FAULT LIST

                    temp = binData[pos++];
                    for (i = 0; i < temp; i++)
                    {
                        // Fault ids are single bytes, 0 to 255.
                        int id = binData[pos++];

                        string val = "";
                        while (binData[pos] != 0)
                            val += (char)binData[pos++];
                        pos++;
                        // The indexer is used, so a repeated id keeps the last text instead of
                        // throwing.
                        faultList[id] = val;
                    }

                    // The port text is the last field before the checksum.
                    supportedPorts = "";
                    while (binData[pos] != 0)
                        supportedPorts += (char)binData[pos++];
                    pos++;
                }
                catch
                {
                    // Any exception while decoding, such as reading past the end of the data,
                    // gives false here.
                    return false;
                }
			}
			else
			{
				return false;
			}
			
			// Reached only when the checks matched and every field decoded.
			return true;
		}
	}
}
