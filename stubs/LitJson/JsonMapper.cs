// LitJson's stand-in: the JsonMapper calls src makes, handed on to Newtonsoft.Json with LitJson's member rules.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    /// <summary>Marks a field or property that ToJson leaves out.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class NoneJsonAttribute : Attribute
    {
    }

    public static class JsonMapper
    {
        /// <summary>
        /// LitJson's members: public instance fields and properties. Properties are written when
        /// readable and filled when they have a setter of any access, as LitJson's reflection does.
        /// </summary>
        private sealed class LitResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty prop = base.CreateProperty(member, memberSerialization);
                PropertyInfo pi = member as PropertyInfo;
                if (pi != null && !prop.Writable && pi.GetSetMethod(true) != null)
                {
                    prop.Writable = true;
                }
                if (member.IsDefined(typeof(NoneJsonAttribute), true))
                {
                    prop.ShouldSerialize = o => false;
                }
                return prop;
            }
        }

        private static readonly IContractResolver s_resolver = new LitResolver();

        private static JsonSerializerSettings Settings(bool ignoreMissing)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = s_resolver,
                MissingMemberHandling = ignoreMissing ? MissingMemberHandling.Ignore : MissingMemberHandling.Error,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                FloatParseHandling = FloatParseHandling.Double,
                DateParseHandling = DateParseHandling.None,
            };
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, Settings(true));
        }

        /// <summary>Strict, as LitJson: a key the type has no member for throws JsonException.</summary>
        public static T ToObject<T>(string json)
        {
            return ToObject<T>(json, false);
        }

        /// <summary>
        /// ignoreMissing true skips keys that T has no member for. Every reply is first read as
        /// NetReciveMsg (state, cmd, liftBan only), so callers pass true to read part of a reply.
        /// </summary>
        public static T ToObject<T>(string json, bool ignoreMissing)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                // Nothing to read (e.g. a key never stored): no object, as callers check for null.
                return default(T);
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(json, Settings(ignoreMissing));
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                throw new JsonException(e.Message, e);
            }
        }
    }

    /// <summary>LitJson's exception type for text that does not map.</summary>
    public class JsonException : Exception
    {
        public JsonException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
