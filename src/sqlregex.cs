using System.Collections;

namespace Sage.Data.Pervasive
{
	// Internal class to manage threads in state machine.
	class MachineThread
	{
		GenericState _currentState;
		bool _done;


		public MachineThread()
		{
			_done = false;
		}

		/// <summary>
		/// A null state marks the thread done and leaves the current state unchanged, so
		/// CurrentState still returns the last state reached.
		/// </summary>
		public void SetNextState(GenericState state)
		{
			if (state == null)
				_done = true;
			else
				_currentState = state;
		}

		public bool IsDone()
		{
			return _done;
		}

		public GenericState CurrentState()
		{
			return _currentState;
		}
	}

	// Base class for state machine states.
	class GenericState
	{
		protected bool _bAcceptState;
		protected GenericState _nextState;
		protected Machine _machine;
		protected bool _processed;
		

		public GenericState()
		{
			_processed = false;
			_bAcceptState = false;
		}

		/// <summary>
		/// Subclasses call this only after a character is consumed; the processed flag is what
		/// allows an accepting state to count.
		/// </summary>
		virtual public void MatchChar(sbyte c, MachineThread currentThread)
		{
			_processed = true;
		}

		public void SetNextState(GenericState state)
		{
			_nextState = state;
		}

		/// <summary>
		/// A state accepts only if it is flagged as final and it consumed input during the current
		/// run.
		/// </summary>
		public bool IsAcceptable()
		{
			return (_processed && _bAcceptState);
		}

		public void SetAcceptable (bool accept)
		{
			_bAcceptState = accept;
		}

        virtual public void Reset()
        {
            _processed = false;
        }

		public GenericState NextState()
		{
			return _nextState;
		}

		/// <summary>
		/// Moves the thread on when the character is accepted; otherwise ends it and clears
		/// processed.
		/// </summary>
		protected void Advance(bool accepted, sbyte c, MachineThread currentThread)
		{
			if (accepted)
			{
				currentThread.SetNextState(_nextState);
				_processed = true;
			}
			else
			{
				_machine.TerminateThread(currentThread);
				_processed = false;
			}
		}

	}

	// The actual state machine
	// This Machine does the majority of the work in the system and it takes a little bit 
	// of time to try and comprehend the base level types that it uses.
	class Machine
	{
		// The current set of threads in the machine
		protected ArrayList _currentThreads;

		// The new threads added to the machine that have not yet been added to the current set of
		// threads
		protected ArrayList _newThreads;

		// Terminated threads that will need to be removed from the current threads set.
		protected ArrayList _terminatedThreads;

		// It takes more than a little while to understand, but the start state of the 
		// machine is different from the initial states in the machine.
		protected GenericState _startState;
        
		/// <summary>
		/// States are chained through NextState; threads walk that chain, and several threads can
		/// sit on different states at once.
		/// </summary>
		public Machine()
		{
			// Initialize all of the variables in this class.
			_currentThreads = new ArrayList();
			_newThreads = new ArrayList();							 
			_terminatedThreads = new ArrayList();							 
		}
        
		/// <summary>
		/// Leaves exactly one fresh thread at the start state and clears the processed flags along
		/// the chain, so the same machine can be matched again.
		/// </summary>
		public void Reset()
		{
			// This method is called by the match() method when the machine is finished testing
			
			// This code recycles the memory that is in use by the arraylists.
			_currentThreads.Clear();
			_newThreads.Clear();
			_terminatedThreads.Clear();

			// This method resets the initial state
			SetInitialState(_startState);

			// These lines reset all of the states that are dependent on the start state.
			GenericState state = _startState;
			while (state != null)
			{
				state.Reset();
				state = state.NextState();  
			}
		}

		public void SetInitialState(GenericState initialState)
		{
			_startState = initialState;
			MachineThread thread;
			thread = new MachineThread();
			thread.SetNextState(initialState);
			_currentThreads.Add(thread);
		}

		public GenericState StartState()
		{
			return _startState;
		}

		/// <summary>
		/// Feeds each character to every live thread. Threads spawned or ended during a pass are
		/// buffered and applied only after the pass, so the list is never changed while it is being
		/// iterated.
		/// </summary>
		public unsafe bool Match(sbyte* test)
		{
			MachineThread thread;
			int j, k;
			uint i;
			// For empty text no character is fed, so the result depends only on the start state. A
			// leading % is already processed, so a pattern of just "%" matches an empty string.
			for (i = 0; i < NativeMethods.strlen(test); i++)
			{
				for (j = 0; j < _currentThreads.Count; j++)
				{
					thread = (MachineThread) _currentThreads[j];
					if (thread != null)
					{
						if (!thread.IsDone())
						{
							thread.CurrentState().MatchChar(test[i], thread);
						}
						else if (thread.IsDone())
						{
							TerminateThread(thread);
						}
					}
				}

				for (j = 0; j < _terminatedThreads.Count; j++)
					_currentThreads.Remove(_terminatedThreads[j]);
				for (j = 0; j < _newThreads.Count; j++)
					_currentThreads.Add(_newThreads[j]);

				_newThreads.Clear();
				_terminatedThreads.Clear();
			}

            // The text matches if any surviving thread rests on an accepting state.
            bool success = false;
            for (k = 0; k < _currentThreads.Count; k++)
            {
                if (((MachineThread) _currentThreads[k]).CurrentState().IsAcceptable())
                {
                    success = true;
                    break;
                }
            }

			// Reset runs before returning so the next call starts from a clean start state.
			Reset();
			return success;
		}
        
		public void TerminateThread(MachineThread thread)
		{
			_terminatedThreads.Add(thread);
		}

		public void AddThread(MachineThread thread)
		{
			_newThreads.Add(thread);
		}
	}

	// These are all derived from the base class GenericState.  Each one describes a different
	// type of state.  

	// The most basic type of state.  The program is waiting to get a particular character.
	class CharState : GenericState
	{
		private sbyte _match;

		public void Initialize(sbyte match, Machine machine)
		{
			_machine = machine;
			_match = match;
		}

		/// <summary>
		/// On a mismatch the thread is ended and processed is cleared, so a failed thread cannot
		/// leave this state looking accepted.
		/// </summary>
		public override void MatchChar(sbyte c, MachineThread currentThread)
		{
			Advance(_match == c, c, currentThread);
		}
	}

	// This waits for many characters, that is the character set is %
	class ManyAnyState : GenericState
	{
		public void Initialize(Machine machine)
		{
			_machine = machine;
			// Starts out processed so a trailing % accepts even when it matched zero characters;
			// Reset restores this.
			_processed = true;
		}

		/// <summary>
		/// The current thread stays here to absorb more characters, while a new thread tries the
		/// same character against the following state. This branching is what lets % match any
		/// length.
		/// </summary>
		public override void MatchChar( sbyte c, MachineThread currentThread)
		{
			if (_nextState != null)
			{
				MachineThread newThread = new MachineThread();
				newThread.SetNextState(_nextState);
				_nextState.MatchChar(c, newThread);
				_machine.AddThread(newThread);
			}
			base.MatchChar(c, currentThread);
		}

        public override void Reset()
        {
            _processed = true;
        }
	}

	// This matches a single character that is the _matched is for the first character
	// that does not need to be a process all  other wildcard characters will need to match
	// this
	class SingleAnyState : GenericState
	{
		private bool _matched;

		public void Initialize(Machine machine)
		{
			_machine = machine;
			_matched = false;
		}

		/// <summary>
		/// The first character is absorbed here; on the next one the thread moves on and that
		/// character is matched against the following state at once.
		/// </summary>
		public override void MatchChar(sbyte c, MachineThread currentThread)
		{
			if (!_matched)
			{
				_matched = true;
			}
			else if (_nextState == null)
			{
				// A character past the end of the pattern: the thread cannot match.
				_machine.TerminateThread(currentThread);
				_processed = false;
				return;
			}
			else
			{
				currentThread.SetNextState(_nextState);
				_nextState.MatchChar(c, currentThread);
				_matched = false;
			}

			base.MatchChar(c, currentThread);
		}

		public override void Reset()
		{
			base.Reset();
			_matched = false;
		}
	}

	// These are two special cases for [ they indicated a match on a set of characters or not
	// on a set of characters
	class RangeState : GenericState
	{
		private CharacterSet _charset;
		private int _length;

		public unsafe void Initialize(sbyte* set, int length, Machine machine)
		{
			_machine = machine;
			_length = length;
			_charset = new CharacterSet(set, length);
		}

		public override void MatchChar(sbyte c, MachineThread currentThread)
		{
			Advance(_charset.Contains(c), c, currentThread);
		}
	}

	class NotRangeState : GenericState
	{
		private CharacterSet _charset;
		private int _length;

		public unsafe void Initialize(sbyte* set, int length, Machine machine)
		{
			_machine = machine;
			_length = length;
			_charset = new CharacterSet(set, length);
		}

		public override void MatchChar(sbyte c, MachineThread currentThread)
		{
			Advance(!_charset.Contains(c), c, currentThread);
		}
	}

	// The characters between a pair of brackets, where x-y stands for the characters from x to y;
	// a '-' at either end stands for itself.
	class CharacterSet
	{
		private bool[] _members = new bool[256];

		public unsafe CharacterSet(sbyte* set, int length)
		{
			for (int i = 0; i < length; i++)
			{
				byte first = (byte)set[i];
				byte last = first;
				if (i + 2 < length && set[i + 1] == '-')
				{
					last = (byte)set[i + 2];
					i += 2;
				}
				for (int member = first; member <= last; member++)
				{
					_members[member] = true;
				}
			}
		}

		public bool Contains(sbyte c)
		{
			return _members[(byte)c];
		}
	}


	// This is the class that builds the state machine to accept the given input.
	class MachineBuilder
	{
		/// <summary>
		/// Builds a linear chain with one state per pattern element. The first element becomes the
		/// initial state, and each later one is linked from the previous.
		/// </summary>
		public unsafe Machine CreateMachine(sbyte* pattern)
		{
			// This class is very interesting it constructs an FSA that represents 
			// the pattern that we are going to match.
			// This code initializes all of the variables that are going to be used in the loop.
			Machine machine = new Machine(); 
			uint nCount;
			CharState csCharState;
			SingleAnyState csSingleAnyState;
			ManyAnyState csManyAnyState;
			RangeState csRangeState;
			NotRangeState csNotRangeState;
			GenericState currentState = null;
			GenericState prevState;
			uint nNext;

			prevState = null;
			for(nCount = 0; nCount < NativeMethods.strlen(pattern); nCount++)
			{
				switch(pattern[nCount])
				{
					// "[[" is the escape for a literal '[' and consumes both characters.
					case (sbyte)'[':
						nNext = nCount + 1;
								
						if (nNext < NativeMethods.strlen(pattern) && pattern[nCount+1] == '[')
						{
							// This checks for an escape sequence
							csCharState = new CharState();
							csCharState.Initialize(pattern[nCount],machine);
							currentState = csCharState; 
							nCount = nNext;
						}
						else
						{
							if (nNext < NativeMethods.strlen(pattern) && pattern[1+nCount] == '^')
							{
								csNotRangeState = new NotRangeState();
								int nStart = (int)nNext;
								// Scans forward to the closing ']', or to the end of an unclosed
								// pattern. The characters between form the set.
								while(pattern[nCount] != ']' && pattern[nCount] != 0)
								{
									nCount++;
								}
								csNotRangeState.Initialize(pattern + 1 + nStart, (int)nCount - nStart - 1, machine);
								currentState = csNotRangeState;
							}
							else
							{
								csRangeState = new RangeState();
								int nPatternItem = (int)nCount;
								while(pattern[nCount] != ']' && pattern[nCount] != 0)
								{
									nCount++;
								}
								csRangeState.Initialize(pattern + nPatternItem + 1, (int)nCount - nPatternItem - 1, machine);
								currentState = csRangeState;
							}
						}
						break;

					// "%%" is the escape for a literal '%'. A single % becomes a many-any state.
					case (sbyte)'%':
						nNext = nCount + 1;
								
						if (nNext < NativeMethods.strlen(pattern) && pattern[nCount+1] == '%')
						{
							// This checks for an escape sequence
							csCharState = new CharState();
							csCharState.Initialize(pattern[nCount], machine);
							currentState = csCharState; 
							nCount = nNext;
						}
						else
						{
							// This handles the % char.
							csManyAnyState = new ManyAnyState();
							csManyAnyState.Initialize(machine);
							currentState = csManyAnyState;
						}
						break;

					case (sbyte)'_':
						// This code handles a single any
						csSingleAnyState = new SingleAnyState();
						csSingleAnyState.Initialize(machine);
						currentState = csSingleAnyState;
						break;

					default:
						// This code handles a single char state.
						csCharState = new CharState();
						csCharState.Initialize(pattern[nCount], machine);
						currentState = csCharState; 
						break; 
						
				}
				if (prevState != null)
				{
					prevState.SetNextState(currentState);
				}
				else
				{
					machine.SetInitialState(currentState);
				}

				prevState = currentState;
			}

			// An empty pattern builds no machine, and SQLRegex then matches nothing.
			if (currentState == null)
				return null;

			// set the last state to acceptable
			currentState.SetAcceptable(true);

			return machine;
		}
	}

	// This is the actual Pervasive Regex Class.
	public class SQLRegex
	{
		private Machine _machine;
		private bool _simplePattern;

		/// <summary>
		/// The pattern is compiled once here and reused for every Match call.
		/// </summary>
		public unsafe SQLRegex(sbyte* pattern)
		{
			// The default value of the simple pattern is set to false
			_simplePattern = false;

            MachineBuilder machineBuilder = new MachineBuilder();
			_machine = machineBuilder.CreateMachine(pattern);

			_simplePattern = _machine != null && DetermineSimplePattern(NativeMethods.strlen(pattern));
		}
		
		public unsafe bool Match(sbyte* text)
		{
			if (_machine == null)
			{
				return false;
			}
			return _machine.Match(text);
		}

		public bool SimplePattern()
		{
			return _simplePattern;
		}

		// Looks to determine if the match string is the simple string to speed up matching process
		private bool DetermineSimplePattern(uint patternLength)
		{
			// A pattern is simple only in the form "%text%": a leading %, literal characters in
			// between, and a trailing %. For example "%abc%" is simple, but "%a_c%" and "abc%" are
			// not. Such patterns are answered with a substring search of the pattern's own text, so
			// an escape such as "%%", two characters for one state, leaves a pattern not simple.
			uint states = 1;
			bool simplePattern = (_machine.StartState().GetType() == typeof(ManyAnyState));
			GenericState state = _machine.StartState().NextState();
			while (state != null)
			{
                if ((state.GetType() != typeof(CharState)
                    && state.NextState() != null)
                    || (state.NextState() == null
                    && state.GetType() != typeof(ManyAnyState)))
                {
                    simplePattern = false;
                    break;
                }

				state = state.NextState();
				states++;
			}

			return simplePattern && states == patternLength;
		}
	}
}
