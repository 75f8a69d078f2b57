/*
 * Mutable holder for one exercise frame's values; ExerciseStream reuses pooled instances and
 * overwrites every field on each store instead of creating new objects.
 */
using System;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    public class ExerciseData
    {
        public ExerciseType exerciseType;
        public UInt32 exerciseId;
        public ExerciseState exerciseState;
        public UInt32 exerciseDetections;
        public string description;
        public string jsonParams;
        public ExerciseWarnings exerciseWarnings;
    }
}
