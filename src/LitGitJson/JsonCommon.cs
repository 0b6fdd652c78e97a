using System;
using System.Reflection;

namespace LitGitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal struct PropertyMetadata
    {
        /// <summary>
        /// IsField says whether Info is a field or a property, which decides how its value is read
        /// and written.
        /// </summary>
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }


    internal enum ParserToken
    {
        // 已截断的文本序列

        None = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,

        // 单个解析器伪标记

        Char,
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        // 最终符号的标志
        End,

        // 无产生

        Epsilon
    }

    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }
}
