/*
 * Turns message XML into typed Message objects by finding, through reflection, a constructor in a
 * loaded resource assembly. CreateMessage parses the XML and derives a resource name from the
 * ResourceId, PrivateId or Resource value. It then asks FindConstructorForMessage for a
 * constructor that takes the parsed XML and an IsiVersion; the version comes from resource infos
 * registered through GetIsiResourceInfo. The assembly that last yielded a constructor is
 * remembered and tried first on the next call. Failures are reported by returning an
 * XmlOnlyMessage that carries an error text and, where caught, the exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI {

   /// <summary>
   /// Contains methods for creation of Message objects as well as registering ISI assemblies.
   /// </summary>
   [Serializable()]
   public class MessageAPIFactory
   {

        /// <summary>
        /// Keyed by the resource text as it appears in the message XML. GetIsiResourceInfo adds
        /// entries and GetVersion reads them; keys use the dictionary's default exact string
        /// comparison.
        /// </summary>
        readonly Dictionary<string, IsiResourceInfo> allIsiResources;
        /// <summary>
        /// Holds the assembly that most recently produced a constructor. It is shared across calls
        /// on this factory, so further messages of the same resource skip the assembly scans.
        /// </summary>
        Assembly lastAssembly;
        /// <summary>
        /// Constructs a factory with the default name.
        /// </summary>
        public MessageAPIFactory()
            : this("factory")
        {
        }
        /// <summary>
        /// The registry starts empty, so until GetIsiResourceInfo registers a resource, its
        /// messages resolve with the fallback version from GetVersion.
        /// </summary>
        public MessageAPIFactory(string name)
        {
            this.Name = name;
            allIsiResources = new Dictionary<string, IsiResourceInfo>();
        }
        /// <summary>
        /// Name of the factory object.
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(XmlDocument xmlMessage)
        {
            // GetCallingAssembly is evaluated in this public overload, so the constructor search
            // uses the references of the code that called the factory.
            return CreateMessage(xmlMessage.OuterXml, System.Reflection.Assembly.GetCallingAssembly(), false);
        }

        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(XmlDocument xmlMessage, bool ignoreDecodeErrors)
        {
            return CreateMessage(xmlMessage.OuterXml, System.Reflection.Assembly.GetCallingAssembly(), ignoreDecodeErrors);
        }

        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(string xmlMessage, bool ignoreDecodeErrors)
        {
            return CreateMessage(xmlMessage, System.Reflection.Assembly.GetCallingAssembly(), ignoreDecodeErrors);
        }

        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(string xmlMessage)
        {
            return CreateMessage(xmlMessage, System.Reflection.Assembly.GetCallingAssembly(), false);
        }

        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(string xmlMessage, System.Reflection.Assembly callingAssembly)
        {
            return CreateMessage(xmlMessage, callingAssembly, false);
        }

        /// <summary>
        /// Create new message object from xml message.
        /// </summary>
        /// <param name="xmlMessage"></param>
        /// <returns></returns>
        public Message CreateMessage(string xmlMessageString, System.Reflection.Assembly callingAssembly, bool ignoreDecodeErrors)
        {
            MessageXmlIsiMessage messageXml;

            string errorFormat = "Error ";
            string resourceName = "";

            // FindConstructorForMessage overwrites this through its ref parameter before the value
            // reaches a constructor or an error text.
            IsiVersion resourceVersion = new IsiVersion(111, 111);

            try
            {
                // If parsing fails, the raw string is returned inside an XmlOnlyMessage and no
                // resource lookup is attempted.
                messageXml = Loader.MessageXmlIsiMessageFactory(xmlMessageString, ignoreDecodeErrors);
            }
            catch (Exception ex)
            {
                XmlOnlyMessage undecodedMessage = new XmlOnlyMessage(xmlMessageString);
                undecodedMessage.Error = "Error in Xml message";
                undecodedMessage.Ex = ex;
                return undecodedMessage;
            }
	    string messageResourceString = null;
            try
            {
                // The first non-null of ResourceId, PrivateId and Resource names the resource. For
                // example, PN_FOO_BAR becomes FOO_BAR after RemovePN_ and FooBar after Beautify.
                // If all three are null, RemovePN_ throws and the outer catch handles it.
                messageResourceString = (messageXml.ResourceId ?? messageXml.PrivateId) ?? messageXml.Resource;
                resourceName = NameHelper.Beautify(NameHelper.RemovePN_(messageResourceString));

                // resourceVersion is set even when no constructor is found, so the error text
                // below reports the version that was searched for.
                ConstructorInfo constructorInfo = FindConstructorForMessage(messageXml, callingAssembly, resourceName, ref resourceVersion);

                if (constructorInfo == null)
                {
                    XmlOnlyMessage undecodedMessage = new XmlOnlyMessage(messageXml, xmlMessageString);
                    undecodedMessage.Error = "Couldn't find Constructor: '" + resourceName + " version:" + resourceVersion.ToString() + "'";
                    return undecodedMessage;
                }
                else
                {
                    try
                    {
                        // The argument order must match the signature that GetMessageConstructor
                        // looked up: the parsed XML first, then the version.
                        object message = constructorInfo.Invoke(new object[] { messageXml, resourceVersion });
                        return (Message)message;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions thrown inside the message constructor arrive wrapped by
                        // Invoke, and that wrapper is what gets stored in Ex.
                        XmlOnlyMessage undecodedMessage = new XmlOnlyMessage(xmlMessageString);
                        undecodedMessage.Error = "Exception from constructor: '" + constructorInfo.ToString() + " ' " + errorFormat;
                        undecodedMessage.Ex = ex;
                        return undecodedMessage;
                    }
                }

            }
            catch (Exception ex)
            {
                // Reached when name derivation or the constructor search throws, for example when
                // no resource name is present or GetMessageVersionName rethrows.
                XmlOnlyMessage undecodedMessage = new XmlOnlyMessage(xmlMessageString);
                undecodedMessage.Error = "Couldn't find Constructor. " + resourceName;
                undecodedMessage.Ex = ex;
                return undecodedMessage;
            }
        }


        /// <summary>
        /// Searches in three stages and returns at the first hit: the cached lastAssembly, then the
        /// assemblies referenced by callingAssembly (loaded on demand), then the assemblies already
        /// loaded in the AppDomain. Assemblies are matched by a name prefix, so for resource FooBar
        /// any assembly whose name starts with MessageAPI.FooBar is tried. Returns null when no
        /// stage finds a constructor.
        /// </summary>
        ConstructorInfo FindConstructorForMessage(MessageXmlIsiMessage messageXml, Assembly callingAssembly, String resourceName, ref IsiVersion versionOfResource)
        {
            string namespaceResourceString = "";
            string namespaceAssemblyString = "";
            string namespaceMessageString = "";
            ConstructorInfo constructorInfo = null;


            namespaceResourceString = "Nokia.RD.MessageAPI." + resourceName + ".Messages";
            namespaceAssemblyString = "MessageAPI." + resourceName;
            namespaceMessageString = GetMessageClassNameString(messageXml, namespaceResourceString);

            // The version lookup uses the raw resource text from the XML, not the beautified name,
            // so registered names must match that spelling.
            versionOfResource = GetVersion((messageXml.ResourceId ?? messageXml.PrivateId) ?? messageXml.Resource);

            // The outer check keeps the first call, when nothing is cached yet, from dereferencing
            // a null assembly.
            if(lastAssembly != null)
            if (lastAssembly.FullName.StartsWith(namespaceAssemblyString))
            {
                constructorInfo = GetMessageConstructor(lastAssembly, namespaceMessageString, namespaceResourceString, versionOfResource);

                if (constructorInfo != null)
                    return constructorInfo;
            }

            AssemblyName[] assemblyNames = callingAssembly.GetReferencedAssemblies();
            foreach (AssemblyName assemblyName in assemblyNames)
            {
                if (assemblyName.Name.StartsWith(namespaceAssemblyString))
                {

                    Assembly resourceAssembly = Assembly.Load(assemblyName);

                    constructorInfo = GetMessageConstructor(resourceAssembly, namespaceMessageString, namespaceResourceString, versionOfResource);

                    if (constructorInfo != null)
                    {
                        // Only a successful hit updates the cache; a stage that finds nothing
                        // leaves the previously cached assembly in place.
                        lastAssembly = resourceAssembly;
                        return constructorInfo;
                    }
                }
            }

            Assembly[] currentDomainAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (Assembly assembly in currentDomainAssemblies)
            {
                if (assembly.FullName.StartsWith(namespaceAssemblyString))
                {
                    constructorInfo = GetMessageConstructor(assembly, namespaceMessageString, namespaceResourceString, versionOfResource);
                    if (constructorInfo != null)
                    {
                        lastAssembly = assembly;
                        return constructorInfo;
                    }
                }
            }

            return constructorInfo;
        }

        /// <summary>
        /// Builds the full class name to look up. Without a submessage id the result is
        /// namespace.MessageId, for example Nokia.RD.MessageAPI.FooBar.Messages.FooReq for message
        /// id FOO_REQ. With a submessage id a further segment is appended, and a message id of
        /// CommonMessage is shortened to Common first.
        /// </summary>
        private static string GetMessageClassNameString(MessageXmlIsiMessage xml, string namespaceString)
        {
            string xmlSubmessageId = xml.SubmessageId;
            string xmlMessageId = NameHelper.Beautify(xml.MessageId);
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(namespaceString);
            str.Append('.');

            if (xmlSubmessageId != null)
            {
                if (xmlMessageId == "CommonMessage")
                {
                    xmlMessageId = "Common";
                }

                str.Append(xmlMessageId);
                str.Append('.');
                str.Append(NameHelper.Beautify(xmlSubmessageId));
            }
            else
            {
                str.Append(NameHelper.Beautify(xmlMessageId));
            }

            return str.ToString();
        }

        /// <summary>
        /// Asks the base message class for a version-specific class name, and falls back to the
        /// base class itself when none is offered. A named version is resolved inside the
        /// resource's Messages namespace. The chosen type must expose a public constructor taking
        /// MessageXmlIsiMessage and IsiVersion; otherwise GetConstructor yields null.
        /// </summary>
        private static ConstructorInfo GetMessageConstructor(Assembly resourceAssembly, string messageClassName, string namespaceMessageString, IsiVersion version)
        {
            string messageVersionName = GetMessageVersionName(resourceAssembly, messageClassName, version);

            messageVersionName = (messageVersionName == null)
                ? messageClassName
                : namespaceMessageString + "." + messageVersionName;

            Type messageClassType = resourceAssembly.GetType(messageVersionName, false);
            if (messageClassType == null)
            {
                return null;
            }

            return messageClassType.GetConstructor(new Type[] { typeof(MessageXmlIsiMessage), typeof(IsiVersion) });
        }
        /// <summary>
        /// Looks up a public method named FindClassName on the base message type and invokes it
        /// with no target and one IsiVersion argument, so the method must be static. Returns null
        /// when the type or the method is missing, or when the result is not a string. An exception
        /// from the method is rethrown with added context and passed on to the outer catch in
        /// CreateMessage.
        /// </summary>
        private static string GetMessageVersionName(Assembly resourceAssembly, string messageClassName, IsiVersion version)
        {

            Type messageClassType = resourceAssembly.GetType(messageClassName, false);
            if (messageClassType == null)
            {
                return null;
            }

            MethodInfo findClassMethodInfo = messageClassType.GetMethod("FindClassName");
            if (findClassMethodInfo == null)
            {
                return null;
            }

            try
            {
                return findClassMethodInfo.Invoke(null, new object[] { version }) as string;
            }
            catch (Exception ex)
            {
                throw new Exception("Error invoking method: '" + findClassMethodInfo.Name + "' messageClassName: '" + messageClassName + "' version: '" + version.ToString() + "' Exception Message: '" + ex.Message + "'. ", ex.InnerException);
            }
        }


        /// <summary>
        /// Names that were never registered through GetIsiResourceInfo get IsiVersion(0xffff, 0).
        /// </summary>
        private IsiVersion GetVersion(string resourceName)
        {
            IsiResourceInfo resource;

            if (!allIsiResources.TryGetValue(resourceName, out resource))
            {
                return new IsiVersion(0xffff, 0);
            }
            else
                return resource.Version;

        }

        /// <summary>
        /// Returns the existing entry, or creates, stores and returns a new one. Repeated calls
        /// with the same name therefore share one IsiResourceInfo, whose Version GetVersion later
        /// reads.
        /// </summary>
        public IsiResourceInfo GetIsiResourceInfo(string resourceName)
        {
            IsiResourceInfo resourceInfo;

            if (!allIsiResources.TryGetValue(resourceName, out resourceInfo))
            {
                resourceInfo = new IsiResourceInfo(resourceName);

                allIsiResources.Add(resourceName, resourceInfo);
            }

            return resourceInfo;
        }
    }
}
