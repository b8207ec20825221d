using System;

namespace Framework
{
    /// <summary>
    /// The InfoChannel is used to provide feedback to the user (GUI), or for debugging reason.
    /// </summary>
    public interface IInfoChannel
    {
        void Info(string message);
        void Warning(string message);
        void Error(string message);
        void InternalError(string message);

        /// <summary>
        /// These overloads take a resource string plus format arguments. InternalError instead
        /// takes the Exception that caused the problem.
        /// </summary>
        void Info(string resString, params string[] args);
        void Warning(string resString, params string[] args);
        void Error(string resString, params string[] args);
        void InternalError(string resString, Exception e);
    }

    /// <summary>
    /// Related to the InfoChannel informations.
    /// </summary>
    public enum InfoType { Info, Warning, Error, InternalError}
}
