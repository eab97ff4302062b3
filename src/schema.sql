-- The host's tables that Maps reads, with the columns that its queries name.
create table TBL_AGENTSKILLINFO (AgentID varchar(20), skillid varchar(20));
create table TBL_AreaGroupSkill (groupid varchar(20), areacode varchar(20));
create table v_export_domain (area_code varchar(20), location_oid varchar(20));
create table ccoms_webplugin (locationid varchar(20), WEBDESC varchar(100), URL varchar(500), flag char(1));
