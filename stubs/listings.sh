#!/usr/bin/env bash
# Stand-in for the listing service: prints a Showbiz data file (the service's download) whose
# show dates are today and the next two days, so the program always has current showtimes.
# Usage: stubs/listings.sh > Showbiz.xml
set -e
d0=$(date +%m/%d/%Y)
d1=$(date -d "+1 day" +%m/%d/%Y)
d2=$(date -d "+2 days" +%m/%d/%Y)

showdates() {
	# $1 movie id, $2 times
	for d in "$d0" "$d1" "$d2"; do
		echo "    <showdate movie=\"$1\" date=\"$d\" time=\"$2\"/>"
	done
}

cat <<XML
<?xml version="1.0" encoding="utf-8"?>
<showbiz astrology="true" dearabby="true" weirdnews="true" tvnews="false" musicnews="true" filmnews="true">
  <movie id="M1" name="Harbor Lights" runtime="1 hr 52 min" rating="PG-13" stars="3.5" advisory="Brief strong language and thematic elements." director="Ann Lee" writer="Bo Park" producer="Cy Dunn" distributor="North Star Films" release="11/20/2026">
    <genre>Drama</genre>
    <actor>Dee Ross</actor> <actor>Eli Stone</actor> <actor>Fran Ortiz</actor>
    <review>A lighthouse keeper's daughter returns home to a town that has moved on without her.</review>
    <fullreview> The film takes its time, and the quiet final act stays with you long after the credits.</fullreview>
  </movie>
  <movie id="M2" name="Alpine Run" runtime="1 hr 40 min" rating="PG" stars="2.5" advisory="Action peril." director="Gus Hale" writer="Ida Moss" producer="Jon Vance" distributor="Summit Pictures" release="12/04/2026">
    <genre>Action</genre> <genre>Family</genre>
    <actor>Kay Bell</actor> <actor>Lou Grant</actor>
    <review>Three friends race a storm down a mountain.</review>
    <fullreview> Thin on story, big on snow.</fullreview>
  </movie>
  <movie id="M3" name="The Last Orbit" runtime="2 hr 8 min" rating="R" stars="4" advisory="Violence and language." director="Max Reed" writer="Nia Cole" producer="Oz Patel" distributor="Meridian" release="12/11/2026">
    <genre>Science Fiction</genre>
    <actor>Pam Wu</actor> <actor>Quinn Fox</actor> <actor>Ray Diaz</actor>
    <review>A repair crew is stranded on a failing station.</review>
    <fullreview> Tense, clever and beautifully shot.</fullreview>
  </movie>
  <theater id="T1" name="Grand Cinema 8" location="100 Main St" city="Springfield" state="WA" zip="98101" movieline="555-0100" ticketing="Y">
$(showdates M1 "10:45 AM, 1:30, 4:15, 7:00, 9:45, 12:20 AM")
$(showdates M2 "11:00 AM, 2:00, 5:00, 8:00 PM")
$(showdates M3 "12:30, 3:45, 7:15, 10:30 PM")
  </theater>
  <theater id="T2" name="Rex Theater" location="5 Oak Ave" city="Springfield" state="WA" zip="98102" movieline="555-0101" ticketing="N">
$(showdates M1 "11:15 AM, 3:00, 6:30, 9:30, 12:05 AM")
$(showdates M3 "1:00 PM, 4:30, 8:00 PM")
  </theater>
  <theater id="T3" name="Bay Plaza Stadium 12" location="9 Pier Rd" city="Seaview" state="OR" zip="97001" movieline="555-0102" ticketing="Y">
$(showdates M2 "10:00 AM, 1:15, 4:30, 7:45 PM")
$(showdates M3 "11:30 AM, 2:45, 6:00, 9:15, 12:30 AM")
  </theater>
  <mytheater id="T1"/>
  <astrology celebritybirthdayheader="Celebrity birthdays today" happybirthdayheader="Happy birthday!" happybirthdaymessage="If today is your birthday, the year ahead brings new friends, steady work and a journey you have long put off.">
    <sign name="Aries" date="Mar 21 - Apr 19" stars="3">A bold plan pays off if you share the credit.</sign>
    <sign name="Taurus" date="Apr 20 - May 20" stars="2">Rest before you decide anything about money.</sign>
    <sign name="Gemini" date="May 21 - Jun 20" stars="4">A conversation opens a door you thought was shut.</sign>
    <sign name="Cancer" date="Jun 21 - Jul 22" stars="3">Home matters come first; the rest can wait.</sign>
    <sign name="Leo" date="Jul 23 - Aug 22" stars="5">Your energy is high; lead the way.</sign>
    <sign name="Virgo" date="Aug 23 - Sep 22" stars="2">Check the details twice before you sign.</sign>
    <sign name="Libra" date="Sep 23 - Oct 22" stars="3">A balance you have worked for finally holds.</sign>
    <sign name="Scorpio" date="Oct 23 - Nov 21" stars="4">Trust your instincts about an old friend.</sign>
    <sign name="Sagittarius" date="Nov 22 - Dec 21" stars="5">Travel plans fall into place.</sign>
    <sign name="Capricorn" date="Dec 22 - Jan 19" stars="3">Patience at work is noticed by the right people.</sign>
    <sign name="Aquarius" date="Jan 20 - Feb 18" stars="2">Keep your ideas to yourself a little longer.</sign>
    <sign name="Pisces" date="Feb 19 - Mar 20" stars="4">A creative project gains momentum.</sign>
    <birthday>Sam Vale, actor (1970)</birthday>
    <birthday>Tia Brooks, singer (1985)</birthday>
    <birthday>Uma Klein, director (1962)</birthday>
  </astrology>
</showbiz>
XML
