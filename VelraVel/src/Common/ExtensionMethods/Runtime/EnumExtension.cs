/*
 * Reflection helpers for enums: reading and matching DescriptionAttribute text, and splitting a
 * flags value into the named members that compose it. GetFlags and GetIndividualFlags both feed
 * the private GetFlags and differ only in the candidate list. GetFlags passes every defined value,
 * while GetIndividualFlags passes only the single-bit values found by GetFlagValues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class EnumExtension
    {
        #region Public Methods

        /// <summary>
        /// Returns the first DescriptionAttribute text of the member. It falls back to ToString
        /// when there is no such attribute, when reflection throws, or when the value has no named
        /// member.
        /// </summary>
        public static string GetDescription(this Enum en)
        {
            try
            {
                var memberInfo = en.GetType().GetMember(en.ToString());

                if (memberInfo.Length > 0)
                {
                    var attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (attributes.Length > 0)
                    {
                        return ((DescriptionAttribute)attributes[0]).Description;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            return en.ToString();
        }

        /// <summary>
        /// Matches each public field of T against its description when it has one and against its
        /// name otherwise, so a described member cannot be found by name. Throws ArgumentException
        /// when nothing matches and InvalidOperationException for a non-enum T.
        /// </summary>
        public static T GetValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();

            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", nameof(description));
        }

        public static IEnumerable<Enum> GetFlags(this Enum value)
        {
            return GetFlags(value, Enum.GetValues(value.GetType()).Cast<Enum>().ToArray());
        }

        public static IEnumerable<Enum> GetIndividualFlags(this Enum value)
        {
            return GetFlags(value, GetFlagValues(value.GetType()).ToArray());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the candidates from last to first, taking each one whose bits are all still set
        /// and removing those bits. With None=0, A=1, B=2, AB=3 and value 3, AB is taken first and
        /// leaves 0, so the result is [AB]. Leftover bits give an empty result, and a zero value
        /// yields the first candidate only when that candidate is zero.
        /// </summary>
        private static IEnumerable<Enum> GetFlags(Enum value, IList<Enum> values)
        {
            var remainingBits = Convert.ToUInt64(value);
            var result = new List<Enum>();

            for (var i = values.Count - 1; i >= 0; i--)
            {
                ulong flagBits = Convert.ToUInt64(values[i]);

                // A zero first candidate would match any value, so it is never added in the loop.
                if (i == 0 && flagBits == 0)
                {
                    break;
                }

                if ((remainingBits & flagBits) != flagBits)
                {
                    continue;
                }

                result.Add(values[i]);
                remainingBits -= flagBits;
            }
            
            if (remainingBits != 0)
            {
                return Enumerable.Empty<Enum>();
            }

            if (Convert.ToUInt64(value) != 0)
            {
                return result.Reverse<Enum>();
            }

            if (remainingBits != Convert.ToUInt64(value) || values.Count <= 0 || Convert.ToUInt64(values[0]) != 0)
            {
                return Enumerable.Empty<Enum>();
            }

            return values.Take(1);
        }

        /// <summary>
        /// Yields members that are exactly one bit, in the order GetValues returns them. The flag
        /// doubles until it reaches or passes each value, so 4 passes the check, while 3 stops the
        /// flag at 4 and is skipped.
        /// </summary>
        private static IEnumerable<Enum> GetFlagValues(Type enumType)
        {
            ulong flag = 0x1;

            foreach (Enum value in Enum.GetValues(enumType))
            {
                var bits = Convert.ToUInt64(value);

                if (bits == 0L)
                {
                    continue; // skip the zero value
                }

                while (flag < bits)
                {
                    flag <<= 1;
                }

                if (flag == bits)
                {
                    yield return value;
                }
            }
        }

        #endregion
    }
}
