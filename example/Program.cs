using System;
using FFmpeg.AutoGen.Abstractions;

// A 90 kHz timestamp, as MPEG-TS carries it, in milliseconds and in seconds.
var mpegTimeBase = new AVRational(1, 90000);
var milliseconds = new AVRational(1, 1000);
long timestamp = 135000;
Console.WriteLine($"{timestamp} in {mpegTimeBase} is {milliseconds.RescaleFrom(timestamp, mpegTimeBase)} ms, {mpegTimeBase.ScaleToDouble(timestamp)} s");

// A frame rate as a container may give it.
var frameRate = new AVRational(30000, 1000);
Console.WriteLine($"frame rate {frameRate} reduces to {frameRate.Reduce()}");

// A packet whose pts is not known.
var packet = new AVPacket { flags = ffmpeg.AV_PKT_FLAG_KEY, pts = ffmpeg.AV_NOPTS_VALUE, dts = 3003 };
Console.WriteLine($"packet: key {packet.IsKeyPacket}, timestamp {packet.TimeStampInUnits}");
