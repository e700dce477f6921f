using System;
using System.Collections;
using System.Diagnostics;
using System.Text;

namespace Calbelia.Testing
{
	/// <summary>A timed case: the runner passes the repetition index.</summary>
	public delegate void TestProcDelegate(int i);

	/// <summary>
	/// Times test cases for the Performance fixtures: each round runs every case the given number of
	/// times, in the order added (deterministic) or shuffled.
	/// </summary>
	public class TestRunner
	{
		private readonly int m_rounds;
		private readonly int m_repetitions;
		private readonly bool m_deterministic;
		private readonly ArrayList m_cases = new ArrayList();

		public TestRunner(int rounds, int repetitions, bool deterministic)
		{
			m_rounds = rounds;
			m_repetitions = repetitions;
			m_deterministic = deterministic;
		}

		public void AddTestCase(TestProcDelegate test, string name)
		{
			m_cases.Add(new DictionaryEntry(name, test));
		}

		public TestResults RunTests()
		{
			TestResults results = new TestResults();
			Random random = new Random();
			for (int round = 0; round < m_rounds; round++)
			{
				ArrayList order = new ArrayList(m_cases);
				if (!m_deterministic)
					for (int i = order.Count - 1; i > 0; i--)
					{
						int j = random.Next(i + 1);
						object swap = order[i]; order[i] = order[j]; order[j] = swap;
					}
				foreach (DictionaryEntry entry in order)
				{
					Stopwatch watch = Stopwatch.StartNew();
					for (int i = 0; i < m_repetitions; i++)
						((TestProcDelegate)entry.Value)(i);
					results.Add((string)entry.Key, watch.ElapsedMilliseconds);
				}
			}
			return results;
		}
	}

	/// <summary>Total milliseconds of each case over the rounds.</summary>
	public class TestResults
	{
		private readonly Hashtable m_totals = new Hashtable();
		private readonly ArrayList m_names = new ArrayList();

		public void Add(string name, long milliseconds)
		{
			if (!m_totals.ContainsKey(name))
				m_names.Add(name);
			m_totals[name] = (m_totals.ContainsKey(name) ? (long)m_totals[name] : 0L) + milliseconds;
		}

		public string ToString(bool verbose)
		{
			StringBuilder text = new StringBuilder();
			foreach (string name in m_names)
				text.AppendFormat("{0}: {1} ms{2}", name, m_totals[name], Environment.NewLine);
			return text.ToString();
		}
	}

	/// <summary>Settings of a performance measure.</summary>
	public class Performance
	{
		private bool m_computeMemory;

		public bool ComputeMemory
		{
			get { return m_computeMemory; }
			set { m_computeMemory = value; }
		}

		private DateTime m_start, m_step;
		private long m_startMemory, m_stepMemory;

		public void Start()
		{
			m_startMemory = m_stepMemory = GC.GetTotalMemory(true);
			m_start = m_step = DateTime.Now;
		}

		/// <summary>Marks the end of the measured work.</summary>
		public void Step()
		{
			m_step = DateTime.Now;
			m_stepMemory = GC.GetTotalMemory(false);
		}

		public TimeSpan ElapsedSinceStart { get { return m_step - m_start; } }
		public long UsedMemorySinceStart { get { return m_stepMemory - m_startMemory; } }
		/// <summary>What is still held after a full collection.</summary>
		public long LeakingMemorySinceStart { get { return GC.GetTotalMemory(true) - m_startMemory; } }
	}

	public sealed class Functions
	{
		private Functions() {}

		public static void LogMessage(string message)
		{
			Console.WriteLine(message);
		}
	}
}
