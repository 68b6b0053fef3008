// Stand-in for the Unity engine (UnityEngine.Assertions): assertions that throw AssertionException when they fail.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    /// <summary>Thrown when an assertion fails.</summary>
    public class AssertionException : Exception
    {
        private readonly string m_UserMessage;

        public AssertionException(string message, string userMessage) : base(message)
        {
            m_UserMessage = userMessage;
        }

        public override string Message => m_UserMessage == null ? base.Message : base.Message + "\n" + m_UserMessage;
    }

    /// <summary>Assertions (they throw, as with Assert.raiseExceptions on).</summary>
    public static class Assert
    {
        public static bool raiseExceptions = true;

        private static void Fail(string message, string userMessage)
        {
            if (raiseExceptions)
            {
                throw new AssertionException(message, userMessage);
            }
            Debug.LogAssertion(message + (userMessage == null ? string.Empty : "\n" + userMessage));
        }

        /// <summary>
        /// These methods always run here. Unity marks its Assert methods Conditional on
        /// UNITY_ASSERTIONS, so calls vanish from builds that lack that symbol.
        /// </summary>
        public static void IsTrue(bool condition) { IsTrue(condition, null); }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                Fail("Value was False", message);
            }
        }

        public static void IsFalse(bool condition) { IsFalse(condition, null); }

        public static void IsFalse(bool condition, string message)
        {
            if (condition)
            {
                Fail("Value was True", message);
            }
        }

        public static void IsNull<T>(T value) where T : class { IsNull(value, null); }

        public static void IsNull<T>(T value, string message) where T : class
        {
            if (!IsNullLike(value))
            {
                Fail("Value was not Null", message);
            }
        }

        public static void IsNull(Object value, string message)
        {
            if (value != null)
            {
                Fail("Value was not Null", message);
            }
        }

        public static void IsNotNull<T>(T value) where T : class { IsNotNull(value, null); }

        public static void IsNotNull<T>(T value, string message) where T : class
        {
            if (IsNullLike(value))
            {
                Fail("Value was Null", message);
            }
        }

        public static void IsNotNull(Object value, string message)
        {
            if (value == null)
            {
                Fail("Value was Null", message);
            }
        }

        private static bool IsNullLike(object value)
        {
            return value == null || (value is Object o && o == null);
        }

        public static void AreEqual<T>(T expected, T actual) { AreEqual(expected, actual, null); }

        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual))
            {
                Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
            }
        }

        public static void AreEqual(Object expected, Object actual, string message)
        {
            if (expected != actual)
            {
                Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
            }
        }

        public static void AreNotEqual<T>(T expected, T actual) { AreNotEqual(expected, actual, null); }

        public static void AreNotEqual<T>(T expected, T actual, string message)
        {
            if (EqualityComparer<T>.Default.Equals(expected, actual))
            {
                Fail("Values are equal.\nExpected: " + expected + " != " + actual, message);
            }
        }

        public static void AreApproximatelyEqual(float expected, float actual) { AreApproximatelyEqual(expected, actual, 0.00001f, null); }
        public static void AreApproximatelyEqual(float expected, float actual, string message) { AreApproximatelyEqual(expected, actual, 0.00001f, message); }
        public static void AreApproximatelyEqual(float expected, float actual, float tolerance) { AreApproximatelyEqual(expected, actual, tolerance, null); }

        public static void AreApproximatelyEqual(float expected, float actual, float tolerance, string message)
        {
            if (Math.Abs(actual - expected) > tolerance)
            {
                Fail("Values are not close enough.\nExpected: " + expected + " == " + actual, message);
            }
        }

        public static void AreNotApproximatelyEqual(float expected, float actual) { AreNotApproximatelyEqual(expected, actual, 0.00001f, null); }

        public static void AreNotApproximatelyEqual(float expected, float actual, float tolerance, string message)
        {
            if (Math.Abs(actual - expected) <= tolerance)
            {
                Fail("Values are close.\nExpected: " + expected + " != " + actual, message);
            }
        }
    }
}
