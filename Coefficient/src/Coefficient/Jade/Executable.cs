using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.IO;

namespace Coefficient.Jade
{
	/// <summary>
	/// A wrapper around System.Diagnostics.Process to allow easy redirection of output as well as exit code.
	/// </summary>
	public class Executable : IEnumerable<string>
	{
		#region Constructors

		public Executable(string filename, string arguments)
		{
			this.process = new Process();
			this.Filename = filename;
			this.Arguments = arguments;
		}

		#endregion

		#region Properties

		public Process Process
		{
			get
			{
				return this.process;
			}
		}

		public ProcessStartInfo StartInfo
		{
			get
			{
				return this.process.StartInfo;
			}
		}

		public string Filename
		{
			get
			{
				return this.process.StartInfo.FileName;
			}
			set
			{
				this.process.StartInfo.FileName = value;
			}
		}

		public string Arguments
		{
			get
			{
				return this.process.StartInfo.Arguments;
			}
			set
			{
				this.process.StartInfo.Arguments = value;
			}
		}

		public int ExitCode
		{
			get
			{
				return this.process.ExitCode;
			}
		}

		#endregion

		#region Methods

		public static Executable Create(string filename, string arguments)
		{
			return new Executable(filename, arguments);
		}

		/// <summary>
		/// Starts the process and yields stdout and stderr lines interleaved in arrival order;
		/// enumerating again starts the same Process object a second time.
		/// </summary>
		public virtual IEnumerator<string> GetEnumerator()
		{
			Queue<string> queue = new Queue<string>();

			// Redirection requires UseShellExecute to be false, and both streams are read on their
			// own threads so neither pipe fills and blocks the child.
			this.process.StartInfo.UseShellExecute = false;
			this.process.StartInfo.RedirectStandardOutput = true;
			this.process.StartInfo.RedirectStandardError = true;
			this.process.StartInfo.CreateNoWindow = true;

			Thread stdoutThread = new Thread(new ParameterizedThreadStart(ReadOutput));
			Thread stderrThread = new Thread(new ParameterizedThreadStart(ReadOutput));

			stdoutThread.Name = "StandardOutputWatcherThread";
			stdoutThread.Priority = ThreadPriority.BelowNormal;
			// Background threads so a stuck reader does not keep the application alive.
			stdoutThread.IsBackground = true;

			stderrThread.Name = "StandardErrorWatcherThread";
			stderrThread.Priority = ThreadPriority.BelowNormal;
			stderrThread.IsBackground = true;

			this.process.Start();

			stdoutThread.Start(new object[] { this.process, this.process.StandardOutput, queue });
			stderrThread.Start(new object[] { this.process, this.process.StandardError, queue });

			while (!this.process.HasExited)
			{
				// The queue is shared with both reader threads, so every access takes its lock.
				lock (queue)
				{
					while (queue.Count > 0)
					{
						yield return queue.Dequeue();
					}
				}

				Thread.Sleep(1);
			}

			// Joining after exit lets the readers drain lines still buffered in the pipes before
			// the final flush below.
			stdoutThread.Join();
			stderrThread.Join();

			foreach (string remainingMessage in queue)
			{
				yield return remainingMessage;
			}
		}

		/// <summary>
		/// The non-generic enumerator always throws, so callers must use the generic form, as
		/// foreach over this type does.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new Exception("The method or operation is not implemented, use the Generic GetEnumerator.");
		}

		/// <summary>
		/// This method reads from the Process until there is nothing left, or the process ends
		/// </summary>
		/// <param name="input">Expects an object array of object {Process, StreamReader, Queue&lt;string>}.</param>
		static void ReadOutput(object input)
		{
			// unpack input
			Process process = (Process)((object[])input)[0];
			StreamReader streamReader = (StreamReader)((object[])input)[1];
			Queue<string> queue = (Queue<string>)((object[])input)[2];

			try
			{
				string line = streamReader.ReadLine();

				// ReadLine waits while the stream is open and returns null once it has ended, so the
				// reading stops there, even while the process runs on; only lines read are enqueued.
				while (line != null)
				{
					lock (queue)
					{
						queue.Enqueue(line);
					}

					line = streamReader.ReadLine();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Iterates through all output results. Blocks until the execution is complete.
		/// </summary>
		/// <returns>The output as a string</returns>
		public string ReadAll()
		{
			StringBuilder output = new StringBuilder();

			foreach (string line in this)
			{
				output.AppendLine(line);
			}

			return output.ToString();
		}
		#endregion

		#region Fields

		Process process;
		#endregion
	}
}
