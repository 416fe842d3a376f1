/*
 * Turns native byte-string file names and messages into managed exceptions, tidies the spacing
 * around punctuation in a sentence, and chooses a structure name that falls back to "General" when
 * only placeholder names are given.
 */
using System;
using System.Collections.Specialized;
using GalroTia.Renlatec;

internal partial class Module1
{
    internal static unsafe RenlatecException CreateException(sbyte* file, int line, sbyte* message, int errorCode)
    {
      return new RenlatecException(Module1.xn(file, true), line, Module1.xn(message, true), errorCode);
    }

    internal static unsafe RenlatecMemoryException CreateMemoryException(sbyte* file, int line, sbyte* message, int errorCode)
    {
      return new RenlatecMemoryException(Module1.xn(file, true), line, Module1.xn(message, true), errorCode);
    }

    internal static unsafe RenlatecLicenseException CreateLicenseException(sbyte* file, int line, sbyte* message, int errorCode)
    {
      return new RenlatecLicenseException(Module1.xn(file, true), line, Module1.xn(message, true), errorCode);
    }

    internal static string NormalizeSentencePunctuation(string sentence)
    {
      // Null and empty input are returned unchanged.
      if (string.IsNullOrEmpty(sentence))
        return sentence;
      // Removes the space inside brackets and before punctuation, then trims the ends; for example
      // "a ( b ) ." becomes "a (b).".
      return sentence.Replace(" ,", ",").Replace(" .", ".").Replace(" ?", "?").Replace(" ;", ";").Replace(" :", ":").Replace(" )", ")").Replace("( ", "(").Replace(" / ", "/").Replace(" ]", "]").Replace("[ ", "[").Replace(" !", "!").Trim();
    }

    internal static string ResolveStructureName(string structure, StringCollection topics)
    {
      string autodetectName = Module1.NullToMarker("Autodetect");
      string unknownName = Module1.NullToMarker("Unknown");
      // A single placeholder topic (compared case-insensitively) keeps the structure as given,
      // even when the structure is itself a placeholder.
      if (topics.Count == 1 && (string.Compare(topics[0], autodetectName, true) == 0 || string.Compare(topics[0], unknownName, true) == 0))
        return structure;
      // Any structure that is not a placeholder is kept as given; a placeholder structure falls
      // through to "General".
      if (string.Compare(structure, autodetectName, true) != 0 && string.Compare(structure, unknownName, true) != 0)
        return structure;
      return Module1.NullToMarker("General");
    }

    internal static string NullToMarker(string str)
    {
      // Only a null string is replaced by the marker; any other string is returned as is.
      if (str == null)
        str = "<NULL>";
      return str;
    }
}
