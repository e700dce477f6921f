using System;
using System.Collections;
using System.Globalization;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.UI.CommandLine
{
	/// <summary>
	/// How the value of an option is read. A Strict option takes the text after '=' when there
	/// is one, else <c>true</c>.
	/// </summary>
	public enum CommandLineOptionType
	{
		Boolean,
		String,
		Integer,
		Double,
		Strict
	}

	/// <summary>
	/// Splits a command line into options ("-name", "/name", "-name=value") and arguments.
	/// Only the options allowed beforehand are taken; their values are converted by type.
	/// </summary>
	public class CommandLineParser
	{
		private Hashtable m_allowed = new Hashtable();
		private Hashtable m_options = new Hashtable();
		private ArrayList m_arguments = new ArrayList();
		private IFormatProvider m_formatProvider = CultureInfo.InvariantCulture;

		public CommandLineParser()
		{
		}

		/// <summary>Options found, by name; null for an option that was not given.</summary>
		public Hashtable Options { get { return m_options; } }

		public string[] Arguments { get { return (string[])m_arguments.ToArray(typeof(string)); } }

		/// <summary>Culture used to read Double and Integer values.</summary>
		public IFormatProvider FormatProvider
		{
			get { return m_formatProvider; }
			set { m_formatProvider = value; }
		}

		public void AddAllowedOption(string name, CommandLineOptionType type)
		{
			m_allowed[name] = type;
		}

		public void Parse(string[] args)
		{
			m_options.Clear();
			m_arguments.Clear();
			foreach (string arg in args)
			{
				if (arg.Length == 0 || (arg[0] != '-' && arg[0] != '/'))
				{
					m_arguments.Add(arg);
					continue;
				}
				string option = arg.Substring(1);
				string value = null;
				int equal = option.IndexOf('=');
				if (equal >= 0)
				{
					value = option.Substring(equal + 1).Trim();
					option = option.Substring(0, equal);
				}
				Require.IsTrue(option.Length > 0, string.Format("Invalid option '{0}'", arg));
				if (m_allowed.ContainsKey(option))
					m_options[option] = Convert(option, (CommandLineOptionType)m_allowed[option], value);
			}
		}

		private object Convert(string option, CommandLineOptionType type, string value)
		{
			try
			{
				switch (type)
				{
					case CommandLineOptionType.Boolean:
						return value == null ? true : bool.Parse(value);
					case CommandLineOptionType.Integer:
						return int.Parse(value, NumberStyles.Integer, m_formatProvider);
					case CommandLineOptionType.Double:
						return double.Parse(value, NumberStyles.Float | NumberStyles.AllowThousands, m_formatProvider);
					case CommandLineOptionType.Strict:
						return value == null ? (object)true : value;
					default:
						return value == null ? string.Empty : value;
				}
			}
			catch (Exception e)
			{
				if (e is FormatException || e is ArgumentNullException || e is OverflowException)
					throw new PreconditionException(string.Format("Invalid value '{0}' for option '{1}'", value, option), e);
				throw;
			}
		}
	}
}
