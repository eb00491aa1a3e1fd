/*
 * Wraps a named log4net logger behind a shared instance, so every class that uses Instance logs
 * under the same name. Each level method forwards to the ILog, and the Is*Enabled properties
 * report that logger's level settings. Where the output goes depends on log4net's configuration.
 */
using System;
using System.IO;
using log4net;

namespace ResourcePackage.common
{
    /// <summary>
    ///  使用此类，需引用log4net.dll
    /// </summary>
    public class UC_Logger
    {
        private string _loggerName = "ResourcePackage";
        private static object _lock = new object();
        private static volatile UC_Logger _logger = null;
        
        private ILog _ilogger;
        
        public static UC_Logger Instance()
        {
            if (_logger == null)
            {
                lock (_lock)
                {
                    if (_logger == null)
                    {
                        _logger = new UC_Logger(null);
                    }
                }
            } 
            return _logger;
        }
        public bool IsDebugEnabled
        {
            get { return _ilogger.IsDebugEnabled; }
        }
        public bool IsErrorEnabled
        {
            get { return _ilogger.IsErrorEnabled; }
        }
        public bool IsFatalEnabled
        {
            get { return _ilogger.IsFatalEnabled; }
        }
        public bool IsInfoEnabled
        {
            get { return _ilogger.IsInfoEnabled; }
        }
        public bool IsWarnEnabled
        {
            get { return _ilogger.IsWarnEnabled; }
        }

        /// <summary>
        /// With no name, the logger is called ResourcePackage. A file of that name in the current
        /// directory is deleted first. If the deletion throws, a random number is inserted before
        /// the name's extension, e.g. "ResourcePackage" may become "ResourcePackage1234567", and
        /// log4net is asked for that changed name.
        /// </summary>
        public UC_Logger(string logName)
        {
            if (!string.IsNullOrEmpty(logName))
            {
                _loggerName = logName;     
            }

            try
            {
                if (File.Exists(_loggerName))
                {
                    File.Delete(_loggerName);
                }
            }
            catch (Exception)
            {
                FileInfo fileInfo = new FileInfo(_loggerName);
                _loggerName = Path.GetFileNameWithoutExtension(fileInfo.Name) + new Random().Next() + fileInfo.Extension;
            }

            // log4net returns the same logger object for the same name.
            _ilogger = LogManager.GetLogger(_loggerName);
        }

        public void Debug(object message)
        {
            _ilogger.Debug(message);
        }
        public void DebugFormat(string format, params object[] args)
        {
            _ilogger.DebugFormat(format, args);
        }
        public void Error(object message)
        {
            _ilogger.Error(message);
        }
        public void ErrorFormat(string format, params object[] args)
        {
            _ilogger.ErrorFormat(format, args);
        }
        public void Fatal(object message)
        {
            _ilogger.Fatal(message);
        }
        public void FatalFormat(string format, params object[] args)
        {
            _ilogger.FatalFormat(format, args);
        }
        public void Info(object message)
        {
            _ilogger.Info(message);
        }
        public void InfoFormat(string format, params object[] args)
        {
            _ilogger.InfoFormat(format, args);
        }
        public void Warn(object message)
        {
            _ilogger.Warn(message);
        }
        public void WarnFormat(string format, params object[] args)
        {
            _ilogger.WarnFormat(format, args);
        }

    }
}
