/*
 * Mutable state shared by Program, the form and the sweep thread: report messages, send flags, two
 * progress counter pairs, the remember choice, and the objects used in one reporting pass.
 */
using System;
using System.Collections.Generic;
using BranoNia;

namespace BranoNia
{
    class Progress
    {
        public List<string> reportList = new List<string>();

        public bool            swept = false;
        public bool            sweeping = false;

        public int            processTotal = 0;
        public int            processIndex = 0;

        public int            currentTotal = 0;
        public int            currentIndex = 0;

        public int            rememberSetting = -1;

        public Sweeper        theSweeper = null;
        public CommandLine    theCommandLine = null;
        public Launcher        theLauncher = null;
        public DxDiag        theDxDiag = null;
    };
}
