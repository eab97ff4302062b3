/*
 * Appends one timestamped line per call to a plain-text log kept per module and per day under the
 * application's PlugIns folder. The constructor fixes that day's file path and creates the folder
 * if needed. Each WriteLog call opens the file in append mode, writes, flushes and closes it, so
 * no handle is held between calls. Failures are only printed to the console and never thrown to
 * the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Maps
{
	public class CWriteLog
	{
		#region 定义变量
		/// <summary>
		/// 日志文件的大小
		/// </summary>
		private int fileSize;
		/// <summary>
		/// 日志文件路径
		/// </summary>
		private string fileLogPath;
		/// <summary>
		/// 日志文件名称
		/// </summary>
		private string logFileName;
		#endregion
		#region 构造函数
		public CWriteLog(string ModelName)
		{
			fileSize=0X200000;//默认文件大小为2097152B=2M

			string StrPath=Application.StartupPath+"\\PlugIns\\"+ModelName+"\\log\\";
			if (!Directory.Exists(StrPath))
			{
				Directory.CreateDirectory(StrPath);
			}
			// The date is read once here, so an instance kept past midnight still writes to the
			// earlier day's file; for module "Maps" the folder is <startup>\PlugIns\Maps\log\.
			this.logFileName=StrPath+DateTime.Now.ToString("yyyy-MM-dd")+".log";

		}
		#endregion

		#region 定义属性
		public int FileSize
		{
			get{return fileSize;}
			set{fileSize=value;}	
		}
		public string FileLogPath
		{
			get{return fileLogPath;}
			set{fileLogPath=value;}
		}
		public string LogFileName
		{
			get{return logFileName;}
			set{logFileName=value;}
		}
		#endregion

		#region 定义方法
		public void WriteLog(string FunctionName,string ErrCode,string Message)
		{
			WriteLog(logFileName,FunctionName,ErrCode,Message);
		}
		//写日志
		public void WriteLog(string LogFileName,string FunctionName,string ErrCode,string Message)
		{
			// The constructor never sets fileLogPath, and while it is null the concatenation
			// yields LogFileName alone, so the full path built in the constructor is used
			// unchanged.
			FileInfo fi=new FileInfo(this.fileLogPath+LogFileName);
			{
				
				FileStream fs;
				//文件不存在，则建立，并打开
				try
				{
					fs=new FileStream(this.fileLogPath+LogFileName,FileMode.Append );
					StreamWriter sw=new StreamWriter(fs);
					try
					{
						string strLog;
						strLog=DateTime.Now.ToString()+"   FunctionName->"+FunctionName+"; ErrCode->"+ErrCode+"; Message->"+Message+";";
						sw.WriteLine(strLog);
						sw.Flush();
					}
					catch(Exception err)//捕获写日志异常
					{
						Console.WriteLine("日志文件写入失败信息:"+err.ToString());
					}
					finally
					{
						sw.Close();
						sw=null;
						fs.Close();
						fs=null;
					}
				}
				catch(Exception err)//捕获日志文件不存在的异常
				{
					Console.WriteLine("日志文件没有打开,详细信息如下:"+err.ToString());
				}
			}


		}
		#endregion
	}
}
