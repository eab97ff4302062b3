-- Agent 1001 in area 0755, location 4401001: two enabled links and one disabled.
insert into TBL_AGENTSKILLINFO values ('1001', 'G1');
insert into TBL_AreaGroupSkill values ('G1', '0755');
insert into v_export_domain values ('0755', '4401001');
insert into ccoms_webplugin values ('4401', 'Street map', 'http://localhost/map', '1');
insert into ccoms_webplugin values ('4401', 'Bus lines', 'http://localhost/bus', '1');
insert into ccoms_webplugin values ('4401', 'Old map', 'http://localhost/old', '0');
