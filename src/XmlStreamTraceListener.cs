/*
 * Trace listener that writes each trace call as an XML element to a stream through an
 * XmlTextWriter, flushing after every call. Open must run, directly or through the stream
 * constructor, before any Write, Fail or Flush, because those use the writer without a null check.
 * String writes become Message elements with empty FuncName and ErrCode attributes. Object writes
 * are read as a MessageStructure to fill those attributes. Fail writes a Stack element, optionally
 * followed by the calling frames.
 */
using System;  
using System.IO;  
using System.Diagnostics;  
using System.Reflection;  
using System.Diagnostics.CodeAnalysis;  
using System.Xml;  
  
namespace Maps  
{     
    /// <summary>  
    /// XML格式使用方式：      
    ///    System.Diagnostics.Trace.Listeners.Add(new   XmlStreamTraceListener());      
    ///    System.Diagnostics.Trace.Write("Error",   "Catalog");    
    /// </summary>  
    public class XmlStreamTraceListener : TraceListener   
    {  
        #region 定义一个记录信息的结构  
        /// <summary>  
        /// 定义一个记录信息的结构  
        /// </summary>  
        public struct MessageStructure  
        {  
            public string FunctionName;  
            public string ErrCode;  
            public string Message;  
        }  
        #endregion  
        private const string traceNamespace = "urn:SoftPhone";  
        private const string tracePrefix = "SoftPhone";  
  
        /// <summary>
        /// Starts true, so every Fail call lists stack frames unless StackTrace is set to false.
        /// </summary>
        protected bool _stackTrace = true;  
        /// <summary>
        /// Stays null until Open; Close sets it back to null, so Open must run again before more
        /// output.
        /// </summary>
        protected XmlTextWriter _writer = null;  
  
        public XmlStreamTraceListener() : base()  
        {  
        }  
  
        public XmlStreamTraceListener(string name) : base(name)  
        {  
        }  
  
        /// <summary>
        /// The only constructor after which writes work without a separate Open call.
        /// </summary>
        public XmlStreamTraceListener(Stream stream, string name) : base(name)  
        {  
            Open(stream);  
        }  
  
        /// <summary>  
        /// 关闭数据流  
        /// </summary>  
        public override void Close()   
        {  
            // Closing a listener that was never opened, or closing it twice, does nothing.
            if (_writer != null)   
            {  
                // XmlTextWriter.Close also closes the stream that was passed to Open.
                _writer.Close();  
                _writer = null;  
            }  
        }  
  
        /// <summary>  
        /// 打开数据流  
        /// </summary>  
        /// <param name="stream">需要打开的数据流</param>  
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]  
        public void Open(Stream stream)   
        {  
            _writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);  
            _writer.Formatting = Formatting.Indented;  
        }  
  
        /// <summary>  
        /// 释放资源  
        /// </summary>  
        /// <param name="disposing">是否释放</param>  
        protected override void Dispose(bool disposing)   
        {  
            if (disposing && _writer != null)  
                _writer.Close();  
        }  
  
        public override void Fail(string message)   
        {  
            // Flushing at once lets the failure reach the stream even if the process ends right
            // after.
            WriteFailNode(message, null);  
            Flush();  
        }  
  
        public override void Fail(string message, string detailMessage)   
        {  
            WriteFailNode(message, detailMessage);  
            Flush();  
        }  
  
        /// <summary>  
        /// 刷新内部数据流  
        /// </summary>  
        public override void Flush()  
        {  
            // Every write path ends here, so each trace call reaches the underlying stream at once
            // instead of waiting in the writer's buffer.
            _writer.Flush();  
        }  
  
        public override void Write(object o)   
        {  
            WriteTraceNode(o, null);  
            Flush();  
        }  
  
        public override void Write(string message)   
        {  
            WriteTraceNode(message, null);  
            Flush();  
        }  
  
        public override void Write(object o, string category)   
        {  
            WriteTraceNode(o, category);  
            Flush();  
        }  
  
        public override void Write(string message, string category)   
        {  
            WriteTraceNode(message, category);  
            Flush();  
        }  
  
        /// <summary>
        /// WriteLine behaves exactly like Write, since each call is its own element and no newline
        /// is added.
        /// </summary>
        public override void WriteLine(object o)   
        {  
            WriteTraceNode(o, null);  
            Flush();  
        }  
  
        public override void WriteLine(string message)   
        {  
            WriteTraceNode(message, null);  
            Flush();  
        }  
  
        public override void WriteLine(object o, string category)   
        {  
            WriteTraceNode(o, category);  
            Flush();  
        }  
  
        public override void WriteLine(string message, string category)   
        {  
            WriteTraceNode(message, category);  
            Flush();  
        }  
  
        protected void WriteFailNode(string message, string detail)   
        {  
            _writer.WriteStartElement("Stack");  
  
            // Null and empty are treated alike, so both attributes are written, empty when no text
            // is given.
            if (message == null || message.Length == 0)  
                message = "";  
            if (detail == null || detail.Length == 0)  
                detail = "";  
  
            _writer.WriteAttributeString("Message", message);  
            _writer.WriteAttributeString("DetailedMessage", detail);  
            // DateTime.ToString() uses the current culture, so the Time text differs between
            // machines with different regional settings.
            _writer.WriteAttributeString("Time", DateTime.Now.ToString());  
  
            if (_stackTrace)  
                WriteStackTrace();  
  
            _writer.WriteEndElement();  
        }  
  
        protected void WriteTraceNode(string message, string category)   
        {  
            // A null category becomes an empty attribute, so string messages always carry
            // Category, FuncName, ErrCode and Time.
            _writer.WriteStartElement("Message");  
            if (category != null)  
                _writer.WriteAttributeString("Category", category);  
            else  
                _writer.WriteAttributeString("Category", "");  
            _writer.WriteAttributeString("FuncName", "");  
            _writer.WriteAttributeString("ErrCode", "");  
            _writer.WriteAttributeString("Time", DateTime.Now.ToString());  
            // WriteString escapes markup characters, so text such as a < b stays element content.
            _writer.WriteString(message);  
            _writer.WriteEndElement();  
        }  
  
        /// <summary>
        /// The object overloads expect a MessageStructure; any other type fails the cast and is
        /// silently dropped before any element is written.
        /// </summary>
        protected void WriteTraceNode(object message, string category)   
        {  
            try   
            {  
                MessageStructure structure = (MessageStructure)message;  
                _writer.WriteStartElement("Message");  
                // Unlike the string overload, a null category omits the Category attribute
                // entirely.
                if (category != null)  
                    _writer.WriteAttributeString("Category", category);  
                _writer.WriteAttributeString("FuncName", structure.FunctionName);  
                _writer.WriteAttributeString("ErrCode", structure.ErrCode);  
                _writer.WriteAttributeString("Time", DateTime.Now.ToString());  
                _writer.WriteString(structure.Message);  
                _writer.WriteEndElement();  
            }   
            catch   
            {  
            }  
        }  
  
        protected void WriteStackTrace()   
        {  
            _writer.WriteStartElement("StackFrames");  
  
            // Passing true requests file and line data, which exist only when debug symbols are
            // available; otherwise the fallbacks below apply.
            StackTrace trace = new StackTrace(true);  
            int count = trace.FrameCount;  
            for (int i = 0; i < count; i++)   
            {  
                StackFrame frame = trace.GetFrame(i);  
                MethodBase method = frame.GetMethod();  
                // Skips frames from this listener, from Trace and from TraceInternal, so for a
                // Trace.Fail call the list starts at its caller.
                if (method.ReflectedType == this.GetType() ||  
                    method.ReflectedType == typeof(Trace) ||  
                    method.ReflectedType.Name == "TraceInternal")  
                {  
                    continue;  
                }  
                string filename = frame.GetFileName();  
                if (filename == null)  
                    filename = "Not available";  
                // Without symbols GetFileLineNumber returns 0, so LineNumber reads "0" rather than
                // a fallback text.
                string line = frame.GetFileLineNumber().ToString();  
                string name = method.Name;  
                if (name == null)  
                    name = "Not available";  
  
                _writer.WriteStartElement("StackFrame");  
                _writer.WriteAttributeString("FileName", filename);  
                _writer.WriteAttributeString("LineNumber", line);  
                _writer.WriteAttributeString("MethodName", name);  
                _writer.WriteEndElement();  
            }  
  
            _writer.WriteEndElement();  
        }  
  
        /// <summary>
        /// Only Fail output depends on this switch; Write and WriteLine never include frames.
        /// </summary>
        public bool StackTrace   
        {  
            get { return _stackTrace; }  
            set { _stackTrace = value; }  
        }  
    }  
}  
