/*
 * A growable byte buffer: bytes are appended at the end and taken off the front, and the data sits
 * at the start of a backing array that may be longer than the data. The array grows through
 * GrowUntil in one of two modes, which the constructor fixes: multiplying the capacity by a
 * factor, or adding a fixed number of bytes. Length counts the bytes in use. DataCropped copies
 * those bytes out, while DataUncropped exposes the live backing array, unused tail included.
 */
using System;

namespace Coefficient.Jade {

    public class FastBuffer {

        /// <summary>
        /// This is greater than zero only when the multiplier constructor is used. GrowUntil checks
        /// it to choose multiply mode; otherwise it adds growByAmount.
        /// </summary>
        float expansionMultiplier;
        int growByAmount;
        int initialCapacity;
        /// <summary>
        /// GrowUntil, Trim and CropStart set this field, but the constructors do not. It therefore
        /// reads 0 until the first growth, even though the array already holds initialCapacity
        /// bytes.
        /// </summary>
        int memberCapacity;
        int memberLength;
        byte[] memberDataUncropped;

        public FastBuffer() : this( 1024, 1.5f ) { }

        public FastBuffer( int initialCapacity, float expansionMultiplier ) {
            if ( expansionMultiplier < 1.1f ) throw new InvalidOperationException( "Multiplier must be 1.1 or greater" );
            if ( initialCapacity < 100 ) throw new InvalidOperationException( "Initial capacity must be at least 100." );
            memberDataUncropped = new byte[ initialCapacity ];
            this.expansionMultiplier = expansionMultiplier;
            this.initialCapacity = initialCapacity;
        }

        public FastBuffer( int initialCapacity, int growByAmount ) {
            if ( growByAmount < 10 ) throw new InvalidOperationException( "Amount of bytes to grow by must be at least 10." );
            if ( initialCapacity < 100 ) throw new InvalidOperationException( "Initial capacity must be at least 100." );
            memberDataUncropped = new byte[ initialCapacity ];
            this.growByAmount = growByAmount;
            this.initialCapacity = initialCapacity;
        }

        public int Capacity { get { return memberCapacity; } }
        public int Length { get { return memberLength; } }

        public byte[] DataUncropped {
            get { return memberDataUncropped; }
        }

        /// <summary>
        /// Returns a new array of exactly Length bytes, so changes made to it do not reach the
        /// buffer.
        /// </summary>
        public byte[] DataCropped {
            get {
                if ( Length == 0 )
                    return new byte[ 0 ];
                byte[] data = new byte[ memberLength ];
                Array.Copy( memberDataUncropped, data, memberLength );
                return data;
            }
        }

        public void Append( byte[] data ) {

            if ( data == null || data.Length == 0 )
                return;

            // Room is made before the copy, and the new data goes straight after the existing
            // Length bytes.
            GrowUntil( memberLength + data.Length );

            Array.Copy( data, 0, memberDataUncropped, memberLength, data.Length );

            memberLength += data.Length;
        }

        public void Trim() {

            byte[] newBuffer = new byte[ memberLength ];

            Array.Copy( memberDataUncropped, 0, newBuffer, 0, memberLength );

            memberDataUncropped = newBuffer;
            memberCapacity = memberLength;
        }

        /// <summary>
        /// Drops the first amount bytes. With shrink, the backing array is replaced by one that
        /// holds exactly the remaining bytes. Without shrink, the bytes move to the front in place
        /// and the array keeps its size. Example: with Length 10 and amount 4, bytes 4..9 end up at
        /// positions 0..5 and Length becomes 6.
        /// </summary>
        public void CropStart( int amount, bool shrink ) {

            if ( amount < 0 || amount > memberLength )
                throw new ArgumentOutOfRangeException( "amount", "Must be between 0 and FastBuffer.Length" );

            if ( shrink ) {

                byte[] newBuffer = new byte[ memberLength - amount ];

                Array.Copy( memberDataUncropped, amount, newBuffer, 0, memberLength - amount );

                memberDataUncropped = newBuffer;

                memberLength -= amount;
                memberCapacity -= amount;

            } else {

                Array.Copy( memberDataUncropped, amount, memberDataUncropped, 0, memberLength - amount );
                memberLength -= amount;

            }
        }

        /// <summary>
        /// Removes and returns up to bytes bytes from the front. If the buffer holds no more than
        /// that, all the data is returned and Length drops to 0 without reallocating. Otherwise the
        /// remainder is shifted down through CropStart with shrink.
        /// </summary>
        public byte[] Pull( int bytes ) {

            if ( memberLength <= bytes ) {

                byte[] data = DataCropped;
                memberLength = 0;
                return data;
            }

            byte[] output = new byte[ bytes ];

            Array.Copy( memberDataUncropped, 0, output, 0, bytes );

            CropStart( bytes, true );

            return output;
        }

        /// <summary>
        /// Grows the allocated memory until at least the given amount of bytes are available
        /// </summary>
        public void GrowUntil( int atLeast ) {

            // Multiply-mode example with the defaults (1024, 1.5): appending 2000 bytes to an
            // empty buffer starts at 1024, then goes to 1536, then 2304, so the capacity becomes
            // 2304. The double is truncated when it is stored.
            if ( expansionMultiplier > 0 ) {

                // multiply
                double capacity = memberCapacity;

                if ( capacity < initialCapacity )
                    capacity = initialCapacity;

                while ( capacity < atLeast )
                    capacity *= expansionMultiplier;

                memberCapacity = (int)capacity;

            } else {

                // increase by a set number
                int capacity = memberCapacity;

                if ( capacity < initialCapacity )
                    capacity = initialCapacity;

                // Add-mode example with an initial capacity of 100 and a step of 10: atLeast 125
                // walks 100, 110, 120, 130 and stops at 130.
                while ( capacity < atLeast )
                    capacity += growByAmount;

                memberCapacity = capacity;
            }

            // Resize, retaining data
            byte[] newBuffer = new byte[ memberCapacity ];

            // Only the first Length bytes carry over to the new array; the unused tail of the old
            // array does not.
            Array.Copy( memberDataUncropped, 0, newBuffer, 0, memberLength );

            memberDataUncropped = newBuffer;

        }
    }
}
