using System;
using System.Collections.Generic;
using Xunit;
namespace TestCentre.Tests {
[Collection("Database")]
public class ScratchPagejobs {
  [Fact] public void S() {
    try { new Charting.TestSettings(new ServerSettings(true).ToArray()); Console.WriteLine("[S ok"); }
    catch (Exception e) { Console.WriteLine("[S " + e.GetType().Name + " " + e.Message); }
    Assert.True(false);
  }
}}
