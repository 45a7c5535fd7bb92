/*
 * Stand-in for Microsoft.ApplicationBlocks.ExceptionManagement (the exception management
 * application block), which no package registry serves. ExceptionManager.Publish hands each
 * exception to the publishers that the configuration section "exceptionManagement" names:
 *   <exceptionManagement mode="on">
 *     <publisher assembly="..." type="..." [other attributes passed on as config settings]/>
 *   </exceptionManagement>
 * Only the members the tool uses: Publish, IExceptionPublisher, BaseApplicationException and
 * the section handler.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;

namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
	public interface IExceptionPublisher
	{
		void Publish(Exception exception, NameValueCollection additionalInfo, NameValueCollection configSettings);
	}

	[Serializable]
	public class BaseApplicationException : ApplicationException
	{
		private NameValueCollection additionalInformation = new NameValueCollection();

		public BaseApplicationException() {}
		public BaseApplicationException(string message) : base(message) {}
		public BaseApplicationException(string message, Exception inner) : base(message, inner) {}
		protected BaseApplicationException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public NameValueCollection AdditionalInformation
		{
			get { return additionalInformation; }
		}
	}

	/// <summary>
	/// Reads the "exceptionManagement" section into a list of publisher settings.
	/// </summary>
	public class ExceptionManagerSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			ArrayList publishers = new ArrayList();
			XmlAttribute mode = section.Attributes["mode"];
			if (mode != null && mode.Value == "off")
				return publishers;
			foreach (XmlNode node in section.SelectNodes("publisher"))
			{
				NameValueCollection settings = new NameValueCollection();
				foreach (XmlAttribute attribute in node.Attributes)
					settings.Add(attribute.Name, attribute.Value);
				if (settings["mode"] != "off")
					publishers.Add(settings);
			}
			return publishers;
		}
	}

	public sealed class ExceptionManager
	{
		private ExceptionManager() {}

		public static void Publish(Exception exception)
		{
			Publish(exception, null);
		}

		public static void Publish(Exception exception, NameValueCollection additionalInfo)
		{
			NameValueCollection info = new NameValueCollection();
			if (additionalInfo != null)
				info.Add(additionalInfo);
			info.Add("ExceptionManager.MachineName", Environment.MachineName);
			info.Add("ExceptionManager.TimeStamp", DateTime.Now.ToString());
			info.Add("ExceptionManager.AppDomainName", AppDomain.CurrentDomain.FriendlyName);
			info.Add("ExceptionManager.ThreadIdentity", Thread.CurrentPrincipal.Identity.Name);

			ArrayList publishers = ConfigurationSettings.GetConfig("exceptionManagement") as ArrayList;
			// With no exceptionManagement section this stub publishes nothing, whereas the
			// application block falls back to its default publisher, which writes to the event
			// log.
			if (publishers == null)
				return;
			foreach (NameValueCollection settings in publishers)
			{
				try
				{
					Assembly assembly = Assembly.Load(settings["assembly"]);
					IExceptionPublisher publisher = (IExceptionPublisher)Activator.CreateInstance(assembly.GetType(settings["type"], true));
					publisher.Publish(exception, info, settings);
				}
				catch (Exception publishFailure)
				{
					// A failing publisher is only reported on standard error here, whereas the
					// application block hands that failure and the original exception to its
					// default publisher.
					Console.Error.WriteLine("Exception publisher failed: " + publishFailure.Message);
				}
			}
		}
	}
}
