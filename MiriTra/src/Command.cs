using System.Linq;

namespace MiriTra
{
    #region Definition of a command for the VF class to work with.
    /// <summary>
    /// Define a parameter block, which may be an argument to a command or part of a response to that command being executed.
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// The name of the parameter.
        /// </summary>
        public string paramName;

        /// <summary>
        /// Brief descriptive text that indicates the purpose of the parameter value.
        /// </summary>
        public string description;

        /// <summary>
        /// How many characters long  is this parameter when sent on the wire?
        /// </summary>
        public uint paramLen;
    }

    /// <summary>
    /// A command or response that the MTC2 recognizes.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// A unique ID for this command that never changes.
        /// </summary>
        public int commandID;

        /// <summary>
        /// The name of the command, in upper case.
        /// </summary>
        public string commandString;

        /// <summary>
        /// The name of the response generated from the execution of this command.
        /// </summary>
        public string responseString;

        /// <summary>
        /// The function of the command.
        /// </summary>
        public string commandDescription;

        /// <summary>
        /// How to construct an example of this command.
        /// </summary>
        public string commandExample;

        /// <summary>
        /// A list of correct arguments to construct an example command issue.
        /// </summary>
        public string[] exampleArgs;

        /// <summary>
        /// A list of arguments to this command.
        /// </summary>
        public Parameter[] arguments;

        /// <summary>
        /// A list of results parameter blocks after executing this command.
        /// </summary>
        public Parameter[] responses;
    }
    #endregion
}
