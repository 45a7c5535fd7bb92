/*
 * Formats an exception and every inner exception beneath it into one text report, then writes it
 * to the trace when the application trace switch allows errors. The exception manager calls
 * Publish through IExceptionPublisher. Any additional info passed in is listed first. Then each
 * exception in the chain gets a numbered header, its type, every public property read by
 * reflection, and its stack trace. Each CRLF is replaced with "|" before writing, so the whole
 * report lands as a single trace line.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Reflection;

using Microsoft.ApplicationBlocks.ExceptionManagement;
using System.Diagnostics;

namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
	/// <summary>
	/// Builds a text message containing the exception information and writes it to the trace.
	/// </summary>
	public class ExceptionPublisher:IExceptionPublisher
	{
		public ExceptionPublisher()
		{
		}

		private const string TEXT_SEPARATOR = "*********************************************";
        /// <summary>
        /// Copied when the class is first used from whatever
        /// UnityLoggerSettings.applicationTraceSwitch holds at that moment, so MonitorDiag must
        /// have registered a switch before the first exception is published.
        /// </summary>
        private static TraceSwitch generalTraceSwitch = UnityLoggerSettings.applicationTraceSwitch;

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an
		/// IExceptionPublisher reference; the additional info block is written only when
		/// additionalInfo is not null.
		/// </summary>
		void Microsoft.ApplicationBlocks.ExceptionManagement.IExceptionPublisher.Publish(Exception exception,NameValueCollection additionalInfo,NameValueCollection configSettings)
		{
            // Build up the content for the body of the message

			StringBuilder textMessage = new StringBuilder();

			// Additonal information provided to the Exception Manager
			if(additionalInfo != null)
			{
				textMessage.AppendFormat("{0}General Information {0}" ,Environment.NewLine);

				textMessage.AppendFormat("{0}Additonal Info:" , Environment.NewLine);

				// Write additional information out to the message
				foreach(string key in additionalInfo)
				{
					textMessage.AppendFormat("{0}{1}: {2}",Environment.NewLine,key,additionalInfo.Get(key));
				}
			}

			// A null exception still produces a report, holding only the additional info and a
			// note.
			if(exception == null)
			{
				textMessage.AppendFormat("{0}{0}No Exception object has been provided.{0}" ,Environment.NewLine);
			}
			else
			{
				int counter=1;
				//recursivley work my way through all the inner exceptions
				
				do
				{
					// counter labels each exception in the chain: the outermost prints as "1)
					// Exception Information", its InnerException as 2, and so on.
					textMessage.AppendFormat("{0}{0}{1}) Exception Information{0}{2}" ,Environment.NewLine,counter.ToString(),TEXT_SEPARATOR);

					textMessage.AppendFormat("{0}Exception Type: {1}",Environment.NewLine,exception.GetType().FullName);

					PropertyInfo []properties = exception.GetType().GetProperties();

					// InnerException and StackTrace are left out of the property list because the
					// do-while walks the chain itself and the stack trace gets its own section
					// below.
					foreach(PropertyInfo info in properties)
					{
						// The following properties will be reported on separetly
						if(info.Name !="InnerException" && info.Name !="StackTrace")
						{
							// Ensure a string gets written out
							if(info.GetValue(exception,null) == null)
							{
								textMessage.AppendFormat("{0}{1}: NULL",Environment.NewLine,info.Name);
							}
							else
							{
								// For a BaseApplicationException the AdditionalInformation
								// collection is expanded into one "key: value" line per entry
								// instead of printing the collection object; an empty collection
								// writes nothing.
								if(info.Name == "AdditionalInformation" && exception is Microsoft.ApplicationBlocks.ExceptionManagement.BaseApplicationException)
								{
									// Get the additonal information from the expcetion as a NameValueCollection
									if(((NameValueCollection)info.GetValue(exception,null))!= null)
									{
										NameValueCollection exAdditionalInfo = ((NameValueCollection)info.GetValue(exception,null));

										// Make sure we have some data
										if(exAdditionalInfo.Count > 0)
										{
											textMessage.AppendFormat("{0}AdditionalInformation:",Environment.NewLine);

											// Write all the additional info out to the message
											for(int i=0;i< exAdditionalInfo.Count; i++)
											{
												textMessage.AppendFormat("{0}{1}: {2}",Environment.NewLine,exAdditionalInfo.GetKey(i),exAdditionalInfo[i]);
											}
										}
									}
								}
								else
								{
									textMessage.AppendFormat("{0}{1}: {2}",Environment.NewLine,info.Name,info.GetValue(exception,null));
								}
							}
						}
					}

					if(exception.StackTrace != null)
					{
						textMessage.AppendFormat("{0}{0}StackTrace Information{0}{1}",Environment.NewLine,TEXT_SEPARATOR);
						textMessage.AppendFormat("{0}{1}" , Environment.NewLine,exception.StackTrace);
					}
					
					// The loop ends after the innermost exception, whose InnerException is null,
					// has been written.
					exception = exception.InnerException;
					counter+=1;

				}while(exception != null);
			}

			//Publish the error in the message
            System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceError, textMessage.ToString().Replace("\r\n", "|"));
		}
	}
}
