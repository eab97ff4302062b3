/*
 * Checks that CWriteLog appends one formatted line per call to a named file, and that
 * XmlStreamTraceListener turns Trace calls into XML elements on a stream.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Maps;
using Xunit;

public class LoggingTests
{
	[Fact]
	public void WriteLogAppendsALineToTheNamedFile()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "first\n");
		CWriteLog log = new CWriteLog("Maps");
		log.WriteLog(file, "Dial", "E01", "busy");
		string[] lines = File.ReadAllLines(file);
		Assert.Equal(2, lines.Length);
		Assert.EndsWith("   FunctionName->Dial; ErrCode->E01; Message->busy;", lines[1]);
		// A path under a file cannot exist, so this write fails; the test only requires that no
		// exception escapes.
		log.WriteLog(Path.Combine(file, "x.log"), "Dial", "E01", "busy");
	}

	delegate void TraceCalls();

	static XmlElement Traced(bool stackTrace, TraceCalls calls)
	{
		MemoryStream stream = new MemoryStream();
		XmlStreamTraceListener listener = new XmlStreamTraceListener(stream, "xml");
		listener.StackTrace = stackTrace;
		Trace.Listeners.Add(listener);
		try
		{
			calls();
		}
		finally
		{
			// Removing in finally keeps a throwing call from leaving the listener on the global
			// Trace.Listeners.
			Trace.Listeners.Remove(listener);
		}
		XmlDocument doc = new XmlDocument();
		// The output is sibling elements, possibly after a UTF-8 byte order mark, so the mark is
		// trimmed and a root added before parsing.
		doc.LoadXml("<Log>" + Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF') + "</Log>");
		return doc.DocumentElement;
	}

	[Fact]
	public void TraceEntriesBecomeElements()
	{
		XmlStreamTraceListener.MessageStructure entry;
		entry.FunctionName = "Dial";
		entry.ErrCode = "E01";
		entry.Message = "busy";
		XmlElement log = Traced(true, delegate
		{
			Trace.Write("Error", "Catalog");
			Trace.WriteLine(entry);
			Trace.Fail("lost");
		});
		Assert.Equal(3, log.ChildNodes.Count);
		XmlElement text = (XmlElement)log.ChildNodes[0], structure = (XmlElement)log.ChildNodes[1], stack = (XmlElement)log.ChildNodes[2];
		Assert.Equal("Message", text.Name);
		Assert.Equal("Catalog", text.GetAttribute("Category"));
		Assert.Equal("Error", text.InnerText);
		Assert.Equal("Message", structure.Name);
		Assert.Equal("Dial", structure.GetAttribute("FuncName"));
		Assert.Equal("E01", structure.GetAttribute("ErrCode"));
		Assert.Equal("busy", structure.InnerText);
		Assert.Equal("Stack", stack.Name);
		Assert.Equal("lost", stack.GetAttribute("Message"));
		Assert.Contains("TraceEntriesBecomeElements", stack["StackFrames"].InnerXml);
	}

	[Fact]
	public void OtherObjectIsDroppedAndLaterEntriesStayWhole()
	{
		XmlElement log = Traced(false, delegate
		{
			// An int is neither text nor a MessageStructure, so it writes nothing, and the next
			// entry still parses.
			Trace.WriteLine(42);
			Trace.WriteLine("after");
			Trace.Fail("lost");
		});
		Assert.Equal(2, log.ChildNodes.Count);
		Assert.Equal("after", log.ChildNodes[0].InnerText);
		Assert.Equal("Stack", log.ChildNodes[1].Name);
		// With StackTrace off, Fail writes the Stack element without frames.
		Assert.False(log.ChildNodes[1].HasChildNodes);
	}
}
