/*
 * Logging contract with four levels; the caller attributes let the compiler fill in the calling
 * file, line and member when those arguments are left out.
 */
using System;
using System.Runtime.CompilerServices;

public interface ILogger
{
    void Debug(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] long line = 0, [CallerMemberName] string member = "");

    void Info(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] long line = 0, [CallerMemberName] string member = "");

    void Warning(string message, [CallerFilePath] string filePath = "", [CallerLineNumber] long line = 0, [CallerMemberName] string member = "");

    /// <summary>
    /// Error also receives the exception being logged.
    /// </summary>
    void Error(Exception exception, string message, [CallerFilePath] string filePath = "", [CallerLineNumber] long line = 0, [CallerMemberName] string member = "");
}
