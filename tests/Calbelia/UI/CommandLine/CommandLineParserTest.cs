/*
 * Specifies CommandLineParser by example: an argument starting with '-' or '/' is an option
 * written as name or name=value, and anything else goes to Arguments in its given order. Values
 * are converted by the type passed to AddAllowedOption, with leading spaces dropped while inner
 * spaces and case are kept. A bare Boolean option counts as true. Bad input, such as a prefix with
 * no name or a value that does not convert, makes Parse throw PreconditionException, and Options
 * yields null for any name not parsed.
 */
using System;
using System.Globalization;
using Calbelia.Collections;
using Calbelia.UI.CommandLine;
using NUnit.Framework;

namespace Calbelia.UI.CommandLine
{
  [TestFixture]
  public class CommandLineParserTest
  {
    [SetUp]
    public void SetUp()
    {
    }

    [TearDown]
    public void TearDown()
    {
    }

    [Test]
    public void Empty()
    {
      string[] args = {
      };

      CommandLineParser parser = new CommandLineParser();
      parser.Parse(args);
      // With no arguments, both collections are empty rather than null.
      Assert.AreEqual(0, parser.Options.Count);
      Assert.AreEqual(0, parser.Arguments.Length);
    }

    [Test]
    public void NotParsed()
    {
      CommandLineParser parser = new CommandLineParser();
      // Lookup works before Parse and yields null for an unknown name.
      Assert.IsNull(parser.Options["toto"]);
    }

    [Test]
    public void SimpleOptionMinus()
    {
      string[] args = {"-option"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Boolean);
      parser.Parse(args);
      Assert.AreEqual(1, parser.Options.Count);
      // A Boolean option given without '=' is stored as true.
      Assert.AreEqual(true, parser.Options["option"]);
      Assert.AreEqual(0, parser.Arguments.Length);
    }

    [Test]
    public void SimpleOptionSlash()
    {
      string[] args = {"/option"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Boolean);
      parser.Parse(args);
      Assert.AreEqual(1, parser.Options.Count);
      Assert.AreEqual(true, parser.Options["option"]);
      Assert.AreEqual(0, parser.Arguments.Length);
    }

    [Test]
    [ExpectedException(typeof(Diagnostics.DesignByContract.PreconditionException))]
    public void InvalidOption1()
    {
      // A lone prefix names no option, and Parse rejects it even with no allowed options
      // registered.
      string[] args = {"/"};

      CommandLineParser parser = new CommandLineParser();
      parser.Parse(args);
    }

    [Test]
    [ExpectedException(typeof(Diagnostics.DesignByContract.PreconditionException))]
    public void InvalidOption2()
    {
      string[] args = {"/="};

      CommandLineParser parser = new CommandLineParser();
      parser.Parse(args);
    }

    [Test]
    public void OptionEmptyValue()
    {
      string[] args = {"/option="};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.String);
      parser.Parse(args);
      Assert.AreEqual(1, parser.Options.Count);
      // An '=' with nothing after it gives an empty string for a String option, not null or an
      // error.
      Assert.AreEqual(String.Empty, parser.Options["option"]);
      Assert.AreEqual(0, parser.Arguments.Length);
    }

    [Test]
    public void OptionValue()
    {
      string[] args = {"/option= vaLue"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.String);
      parser.Parse(args);
      Assert.AreEqual(1, parser.Options.Count);
      // The space after '=' is dropped, while the value's mixed case is kept.
      Assert.AreEqual("vaLue", parser.Options["option"]);
      Assert.AreEqual(0, parser.Arguments.Length);
    }

    [Test]
    public void Argument()
    {
      // Starts with neither '-' nor '/', so the whole path, spaces included, is a single argument.
      string[] args = {@"C:\Program Files\toto.txt"};

      CommandLineParser parser = new CommandLineParser();
      parser.Parse(args);
      Assert.AreEqual(0, parser.Options.Count);
      Assert.AreEqual(1, parser.Arguments.Length);
      Assert.AreEqual(@"C:\Program Files\toto.txt", parser.Arguments[0]);
    }

    [Test]
    [ExpectedException(typeof(Diagnostics.DesignByContract.PreconditionException))]
    public void InvalidBooleanValue()
    {
      // Boolean values must convert, and TrueDuKu does not, so Parse throws.
      string[] args = {"/option=TrueDuKu"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Boolean);
      parser.Parse(args);
    }

    [Test]
    public void BooleanValue()
    {
      string[] args = {"/option=False"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Boolean);
      parser.Parse(args);
      // An explicit =False overrides the bare-option default of true.
      Assert.AreEqual(false, parser.Options["option"]);
    }

    [Test]
    [ExpectedException(typeof(Diagnostics.DesignByContract.PreconditionException))]
    public void InvalidIntegerValue()
    {
      string[] args = {"/option=123a"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Integer);
      parser.Parse(args);
    }

    [Test]
    public void IntegerValue()
    {
      string[] args = {"/option=123"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.Integer);
      parser.Parse(args);
      // The value is stored converted, so it equals the integer 123 rather than the text "123".
      Assert.AreEqual(123, parser.Options["option"]);
    }

    [Test]
    public void DoubleValueUSCulture()
    {
      string[] args = {"/option=2,000.05"};

      CommandLineParser parser = new CommandLineParser();
      // Under en-US, ',' groups thousands and '.' marks the decimal point, so 2,000.05 parses as
      // 2000.05.
      parser.FormatProvider = new CultureInfo("en-US", false);
      parser.AddAllowedOption("option", CommandLineOptionType.Double);
      parser.Parse(args);
      Assert.AreEqual(2000.05, parser.Options["option"]);
    }

    [Test]
    [ExpectedException(typeof(Diagnostics.DesignByContract.PreconditionException))]
    public void InvalidDoubleValue()
    {
      string[] args = {"/option=2,000.05"};

      CommandLineParser parser = new CommandLineParser();
      // The same text fails under fr, whose decimal separator is ','.
      parser.FormatProvider = new CultureInfo("fr", false);
      parser.AddAllowedOption("option", CommandLineOptionType.Double);
      parser.Parse(args);
    }

    [Test]
    public void StringValue()
    {
      string[] args = {"/option=blabla"};

      CommandLineParser parser = new CommandLineParser();
      parser.AddAllowedOption("option", CommandLineOptionType.String);
      parser.Parse(args);
      Assert.AreEqual("blabla", parser.Options["option"]);
    }

    [Test]
    public void CompleteTest()
    {

      // Eight entries: six options mixing both prefixes, plus two plain arguments that keep their
      // relative order.
      string[] args =
        {
          "argument1",
          "-option1=value1",
          "-option2",
          "/option3=val ue3 continued",
          "arg ument2.txt",
          @"/option4= C:\Program Files\toto.txt",
          "-option5=123",
          "-option6",
        };

      CommandLineParser parser = new CommandLineParser();

      parser.AddAllowedOption("option1", CommandLineOptionType.String);
      parser.AddAllowedOption("option2", CommandLineOptionType.Boolean);
      parser.AddAllowedOption("option3", CommandLineOptionType.String);
      parser.AddAllowedOption("option4", CommandLineOptionType.String);
      parser.AddAllowedOption("option5", CommandLineOptionType.Integer);
      parser.AddAllowedOption("option6", CommandLineOptionType.Boolean);

      parser.Parse(args);
        
      foreach (string option in parser.Options.Keys)
      {
        Console.WriteLine("OPTION: " + option + " VALUE: " + parser.Options[option]);
      }
      foreach (string argument in parser.Arguments)
      {
        Console.WriteLine("ARGUMENT: " + argument);
      }

      Assert.AreEqual(6, parser.Options.Count);
      Assert.AreEqual(2, parser.Arguments.Length);

      Assert.AreEqual("value1", parser.Options["option1"]);
      Assert.AreEqual(true, parser.Options["option2"]);
      // Spaces inside a single argument belong to the option's value.
      Assert.AreEqual("val ue3 continued", parser.Options["option3"]);
      Assert.AreEqual(@"C:\Program Files\toto.txt", parser.Options["option4"]);
      Assert.AreEqual(123, parser.Options["option5"]);
      Assert.AreEqual(true, parser.Options["option6"]);
      // Unregistered names still read as null after a full parse.
      Assert.AreEqual(null, parser.Options["toto"]);

      Assert.AreEqual("argument1", parser.Arguments[0]);
      Assert.AreEqual("arg ument2.txt", parser.Arguments[1]);
    }
  }
}
